/*
 * Acts as a splash delay: one second after the scene starts, a coroutine loads scene index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LoadScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadNextScene());
    }

    IEnumerator LoadNextScene()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            SceneManager.LoadScene(1);
        }
    }
}
