/// <summary>
/// The music's volume. There is no audio device here, so nothing is heard.
/// </summary>
public static class SoundManager
{
    public static float musicVolume = 1;

    public static void SetVolumeMusic(float volume)
    {
        musicVolume = volume;
    }
}
