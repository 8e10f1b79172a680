/*
 * Opens a fixed external web page through Application.OpenURL when OpenFbPage is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendManager : MonoBehaviour {

    private string[] friendListOfFacebook;
    private PhotonView photonview;

    public void OpenFbPage()
    {
        Application.OpenURL("https://www.facebook.com/examplecardgamepage/");
    }
}
