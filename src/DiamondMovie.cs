using UnityEngine;

/// <summary>
/// The rain of coins or gems over the screen after a reward; it goes after a second.
/// </summary>
public class DiamondMovie : BaseMonoBehaviour
{
    public UISprite icon;
    public UILabel numTxt;

    public void show(int num, int kind)
    {
        gameObject.SetActive(true);
        icon.spriteName = "diamond" + kind;
        numTxt.text = "+" + num;
        CancelInvoke("hide");
        Invoke("hide", 1f);
    }

    private void hide()
    {
        gameObject.SetActive(false);
    }
}
