/*
 * Counts a turn down each frame while Count is set, shows the seconds left rounded up (4.2 shows
 * 5), and calls GameLogic.Autoplay once the count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turn timer: at zero the lowest legal card is played.
/// </summary>
public class Countdown : MonoBehaviour
{
    public bool Count;
    public float timeLeft = 5;
    public Text CountText;

    private GameLogic gameLogic;

    void Start()
    {
        gameLogic = GetComponent<GameLogic>();
    }

    void Update()
    {
        if (Count)
        {
            timeLeft -= Time.deltaTime;
            CountText.text = ((int)System.Math.Ceiling(timeLeft)).ToString();
            if (timeLeft <= 0)
            {
                // Cleared before Autoplay so that it runs only once per expiry.
                Count = false;
                gameLogic.Autoplay();
            }
        }
    }

    public void Disable()
    {
        CountText.text = string.Empty;
    }
}
