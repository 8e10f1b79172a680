/*
 * Home menu buttons: both play the click sound and load scene 3, and the room button first sets
 * the static Test.Room flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeMenuScript : MonoBehaviour
{

    public void Start_Click()
    {
        GameObject.Find("Sound").GetComponent<AudioManager>().PlayClick();
        SceneManager.LoadScene(3);
    }

    public void Room_Click()
    {
        GameObject.Find("Sound").GetComponent<AudioManager>().PlayClick();
        Test.Room = true;
        SceneManager.LoadScene(3);
    }

}
