/// <summary>
/// Sound effects. There is no audio device here, so nothing is heard.
/// </summary>
public static class SoundUtils
{
    public enum effect
    {
        click,
        clickStone
    }

    public static void PlaySFX(effect sfx)
    {
    }

    public static void PlayGuideSFX(string voice)
    {
    }

    public static void PlaySFX(string sfx)
    {
    }
}
