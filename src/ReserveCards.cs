/// <summary>
/// A card dealt to a computer seat.
/// </summary>
public class ReserveCards
{
    public string CardName;
    public int Player;

    public ReserveCards(string CardName, int Player)
    {
        this.CardName = CardName;
        this.Player = Player;
    }
}
