/// <summary>
/// Static Room flag, which HomeMenuScript's room button sets to true.
/// </summary>
public class Test
{
    public static bool Room = false;
}
