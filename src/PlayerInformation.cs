/// <summary>
/// A human player's seat and Photon player id.
/// </summary>
public class PlayerInformation
{
    public int Number_Player;
    public int ID_Player;

    public PlayerInformation(int Number_Player, int ID_Player)
    {
        this.Number_Player = Number_Player;
        this.ID_Player = ID_Player;
    }
}
