/*
 * Fills the attached Text with the Lang string keyed by the Text field, on Start, on every enable
 * and whenever LoadText is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeText : MonoBehaviour
{

    // Use this for initialization
    public string Text;
    void Start()
    {
        gameObject.GetComponent<Text>().text = GameObject.Find("Language").GetComponent<Lang>().getString(Text);
    }

    public void LoadText()
    {
        gameObject.GetComponent<Text>().text = GameObject.Find("Language").GetComponent<Lang>().getString(Text);
    }

    public void OnEnable()
    {

        gameObject.GetComponent<Text>().text = GameObject.Find("Language").GetComponent<Lang>().getString(Text);
    }


}
