/// <summary>
/// Game state flags shared by the mission's scripts. GameManager clears them when a mission
/// scene wakes.
/// </summary>
public static class Constants
{
    public static bool isgameover;
    public static bool Isgamepaused;
}
