/*
 * Runs the settings screen: the language flag, language switching, the sound toggle and logout.
 * Language and sound state persist in PlayerPrefs under Language and SoundOff, and Awake rebuilds
 * the UI from them. Muting works through AudioListener.volume, which covers the whole app. Logout,
 * SwitchLang, OnOffScreen and OnOffSound play the click sound from the object named Sound before
 * doing their work.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class InstellingenManager : MonoBehaviour
{

    public Image Lang, SoundButton;
    public Sprite TR, UK, GER, NL, OnSound, OffSound, On, Off;
    public GameObject[] Texts;
    public GameObject MainInstPage, LangChoiseScreen, InstScreen;

    void Awake()
    {
        LoadLang();
        // Only the presence of the SoundOff key matters, not its stored value.
        if (PlayerPrefs.HasKey("SoundOff"))
        {
            SoundButton.sprite = Off;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = OffSound;
            AudioListener.volume = 0;
        }
        else
        {
            SoundButton.sprite = On;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = OnSound;
            AudioListener.volume = 1;
        }
    }

    public void LoadLang()
    {
        // Any string other than the four listed leaves the flag sprite unchanged.
        switch (PlayerPrefs.GetString("Language"))
        {
            case "Turkey":
                Lang.sprite = TR;
                break;
            case "English":
                Lang.sprite = UK;
                break;
            case "German":
                Lang.sprite = GER;
                break;
            case "Nederlands":
                Lang.sprite = NL;
                break;
        }
    }


    public void Logout()
    {
        GameObject.Find("Sound").GetComponent<AudioManager>().PlayClick();
        // Deletes only the stored key for the current login kind, Facebook when signed in through
        // it and Device otherwise, then returns to scene 1.
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            PlayerPrefs.DeleteKey("Facebook");
            Facebook.Unity.FB.LogOut();
        }
        else
        {
            PlayerPrefs.DeleteKey("Device");
        }
        SceneManager.LoadScene(1);
    }

    public void SwitchLan()
    {
        InstScreen.SetActive(false);
        LangChoiseScreen.SetActive(true);
    }

    public void SwitchLang(string Country)
    {
        GameObject.Find("Sound").GetComponent<AudioManager>().PlayClick();

        PlayerPrefs.SetString("Language", Country);
        // The new language is set on the Lang component before every object tagged Text reloads
        // through its ChangeText, and each such object must have one.
        GameObject.Find("Language").GetComponent<Lang>().setLanguage(Country);
        Texts = GameObject.FindGameObjectsWithTag("Text");
        foreach (GameObject Text in Texts)
        {
            Text.GetComponent<ChangeText>().LoadText();
        }
        LoadLang();
        LangChoiseScreen.SetActive(false);
        InstScreen.SetActive(true);
    }

    public void OnOffScreen()
    {
        GameObject.Find("Sound").GetComponent<AudioManager>().PlayClick();

        if (MainInstPage.activeSelf)
        {
            MainInstPage.SetActive(false);
        }
        else
        {
            MainInstPage.SetActive(true);
        }
    }

    public void OnOffSound()
    {
        GameObject.Find("Sound").GetComponent<AudioManager>().PlayClick();
        // State is read from the live volume, so any nonzero volume counts as on and this press
        // mutes it.
        if (AudioListener.volume == 0)
        {
            PlayerPrefs.DeleteKey("SoundOff");
            SoundButton.sprite = On;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = OnSound;
            AudioListener.volume = 1;
        }
        else
        {
            PlayerPrefs.SetInt("SoundOff", 1);
            SoundButton.sprite = Off;
            SoundButton.transform.GetChild(0).GetComponent<Image>().sprite = OffSound;
            AudioListener.volume = 0;
        }
    }

}
