using UnityEngine;

/// <summary>
/// A computer seat's card in play.
/// </summary>
public class ReserveAI
{
    public GameObject Card;
    public int Player;

    public ReserveAI(GameObject Card, int Player)
    {
        this.Card = Card;
        this.Player = Player;
    }
}
