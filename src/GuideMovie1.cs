using System;

/// <summary>
/// A guide movie: a frame animation that plays once and then calls back.
/// </summary>
public class GuideMovie1 : BaseMonoBehaviour
{
    public UISpriteAnimation movie;

    public void showGuide(Action onDone)
    {
        gameObject.SetActive(true);
        movie.loop = false;
        movie.onFinished = onDone;
        movie.Play();
    }
}
