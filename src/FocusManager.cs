/*
 * When the app pauses or resumes, sets Photon's background timeout to 15 seconds; when Photon
 * disconnects, loads scene 2.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FocusManager : MonoBehaviour {

    void OnApplicationPause(bool paused)
    {
        PhotonNetwork.BackgroundTimeout = 15f;
    }

    void OnDisconnectedFromPhoton()
    {
        SceneManager.LoadScene(2);
    }
}
