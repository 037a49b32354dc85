/*
 * Wraps a MobileMovieTexture with a skip button and one callback. The callback runs at most once
 * and is then cleared, whether triggered by skip, the movie finishing or show. show stores it and
 * runs it right away, so later skip clicks or finish events find it null. MovieShow plays
 * "movie.mov" full screen through Handheld on Awake and draws buttons for each control mode.
 */
using UnityEngine;
using System.Collections;
using MMT;
using System;

[RequireComponent(typeof (MobileMovieTexture))]
public class MobileMovie : MonoBehaviour
{

    private MobileMovieTexture m_movieTexture;
    private Action _callBack;
    public UIButton skipBtn;
    private bool isFirst;

    void Awake ()
    {
        m_movieTexture = GetComponent<MobileMovieTexture>();
        // Subscribed once in Awake, so the finish handler is not added again when the object is
        // re-enabled.
        m_movieTexture.onFinished += OnFinished;

        skipBtn.gameObject.SetActive(true);
        skipBtn.isEnabled = true;
        UIEventListener.Get(skipBtn.gameObject).onClick = onClick;
    }

    /// <summary>
    /// Hides the skip button and stops playback whenever the object is disabled.
    /// </summary>
    public void OnDisable()
    {
        skipBtn.gameObject.SetActive(false);
        m_movieTexture.Stop();
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }

    void OnFinished(MobileMovieTexture sender)
    {
        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }

    /// <summary>
    /// Writes the first key as true on every call before running the callback.
    /// </summary>
    public void show(Action callback)
    {
        gameObject.SetActive(true);
        _callBack = callback;

        if (PlayerPrefsUtility.HasKey("UserInfo.txt?tag=first"))
        {
            isFirst = PlayerPrefsUtility.GetBool("UserInfo.txt?tag=first", false);
        }
        isFirst = true;
        skipBtn.gameObject.SetActive(isFirst);
        PlayerPrefsUtility.SetBool("UserInfo.txt?tag=first", true);

        if (_callBack != null)
        {
            _callBack();
            _callBack = null;
        }
    }

    void showTestBtn()
    {
        skipBtn.isEnabled = true;
    }
}


public class MovieShow : MonoBehaviour
{
    public UITexture movie;

    void Awake()
    {
        StartCoroutine(CoroutinePlayMovie());
    }
    public void OnEnable()
    {
    }

    /// <summary>
    /// Starts playback, waits 2 seconds and prints a message; the wait does not track when the
    /// movie ends.
    /// </summary>
    protected IEnumerator CoroutinePlayMovie()
    {
        Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.CancelOnInput);
        yield return new WaitForSeconds(2f);
        print("over");
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(20, 10, 200, 50), "PLAY ControlMode.CancelOnTouch"))
        {
            Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.CancelOnInput);
        }
        if (GUI.Button(new Rect(20, 90, 200, 25), "PLAY ControlMode.Full"))
        {
            Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.Full);
        }
        if (GUI.Button(new Rect(20, 170, 200, 25), "PLAY ControlMode.Hidden"))
        {
            Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.Hidden);
        }
        if (GUI.Button(new Rect(20, 250, 200, 25), "PLAY ControlMode.Minimal"))
        {
            Handheld.PlayFullScreenMovie("movie.mov", Color.black, FullScreenMovieControlMode.Minimal);
        }
    }
}
