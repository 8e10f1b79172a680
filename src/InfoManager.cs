/*
 * Fills the score and player-count texts. It connects to Photon when not already connected and
 * reads the player's virtual currency from PlayFab into the score text and PlayerPrefs. The online
 * player count refreshes every 15 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using PlayFab.ClientModels;
using PlayFab;

public class InfoManager : MonoBehaviour
{

    public Text Punten;
    public Text Spelers;
    private int Score;

    void Awake()
    {
        if (!PhotonNetwork.connected)
            PhotonNetwork.ConnectUsingSettings("v0.01");

        Punten.text = string.Empty;
        Spelers.text = string.Empty;
        GetKr();
        // The first player-count refresh runs one second after Awake.
        InvokeRepeating("GetPlayers", 1.0f, 15.0f);
    }


    void OnLoggedIn()
    {
        PhotonNetwork.AuthValues = new AuthenticationValues();
        PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.Facebook;
        PhotonNetwork.ConnectUsingSettings("1.0");
    }

    public void GetKr()
    {
        GetUserInventoryRequest requestInv = new GetUserInventoryRequest();
        PlayFabClientAPI.GetUserInventory(requestInv, (resultInv) =>
        {
            // Each currency entry overwrites both the text and the saved Score, so with several
            // currencies the last one enumerated wins.
            foreach (var item in resultInv.VirtualCurrency)
            {
                Punten.text = item.Value.ToString();
                Score = item.Value;
                PlayerPrefs.SetInt("Score", Score);
            }

        }, (errorInv) =>
        {

        }, null);
    }


    private void GetPlayers()
    {
        Spelers.text = PhotonNetwork.countOfPlayers.ToString();
    }
}
