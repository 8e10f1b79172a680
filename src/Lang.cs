/*
 * Loads the XML language file once in Awake and picks the saved language, or English if none is
 * saved. It then finds each text at /languages/<language>/string[@name=key]; for an absent key
 * SelectSingleNode gives null and InnerText throws.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// The texts of the current language, from the language file in Resources.
/// </summary>
public class Lang : MonoBehaviour
{
    XmlDocument Strings = new XmlDocument();
    string Language;

    void Awake()
    {
        Strings.LoadXml(Resources.Load<TextAsset>("Lang").text);
        if (PlayerPrefs.HasKey("Language"))
        {
            setLanguage(PlayerPrefs.GetString("Language"));
        }
        else
        {
            setLanguage("English");
        }
    }

    public void setLanguage(string language)
    {
        Language = language;
    }

    public string getString(string key)
    {
        return Strings.SelectSingleNode("/languages/" + Language + "/string[@name='" + key + "']").InnerText;
    }
}
