/// <summary>
/// A red badge on a button, with a count when there is more than one thing to see.
/// </summary>
public class TipSign : BaseMonoBehaviour
{
    public UILabel numTxt;

    public void show(int num)
    {
        show(num, false);
    }

    public void show(int num, bool init)
    {
        gameObject.SetActive(num > 0);
        numTxt.text = num.ToString();
        //init：显示数字
        numTxt.gameObject.SetActive(init && num > 1);
    }

    public void hide()
    {
        gameObject.SetActive(false);
    }
}
