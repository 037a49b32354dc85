using System;

/// <summary>
/// The guide's talk box: the speaker's figure and the step's text. A tap on the talk ends it and
/// runs the step's callback once.
/// </summary>
public class GuideMessage : BaseMonoBehaviour
{
    public UILabel descTxt;
    public BaseAvatar avatar;

    private Action onDone;

    public void show(string desc, string model, Action onDone)
    {
        gameObject.SetActive(true);
        descTxt.text = desc;
        avatar.show(model);
        this.onDone = onDone;
    }

    public void showTalk()
    {
        Action done = onDone;
        onDone = null;
        if (done != null)
        {
            done();
        }
    }
}
