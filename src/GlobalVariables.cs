/// <summary>
/// Flags shared across scripts. GameManager clears them when a mission scene wakes.
/// </summary>
public static class GlobalVariables
{
    public static bool targetVisible;
}
