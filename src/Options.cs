/// <summary>
/// The player's options; Controller stores them under the names of Option.
/// </summary>
public static class Options
{
    public static bool Music;
    public static bool SoundEffect;
    public static bool IceLevel;
    public static bool Endless;
    public static bool Wind;
}
