/*
 * Shows the InfoBoard panel on StartClick and hides it again on ExitClick.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {

    public GameObject InfoBoard;

    public void StartClick()
    {
        InfoBoard.SetActive(true);
    }

    public void ExitClick()
    {
        InfoBoard.SetActive(false);
    }
}
