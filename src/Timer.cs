using UnityEngine;

/// <summary>
/// Active once the cooldown has run out; Reset starts it again.
/// </summary>
public class Timer : MonoBehaviour
{
    public float Cooldown = 30;
    public bool Active;
    float timeLeft;

    void Start()
    {
        timeLeft = Cooldown;
    }

    void Update()
    {
        if (!Active)
        {
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                Active = true;
            }
        }
    }

    public void Reset()
    {
        Active = false;
        timeLeft = Cooldown;
    }
}
