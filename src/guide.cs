/// <summary>
/// A row of the guide table: one step of the tutorial guide, keyed by its id.
/// </summary>
public class guide
{
    public int id;
    //1点击按钮的指引，按钮未绑定时等待
    public int click;
    public string voice;
    //3不显示遮罩
    public int type;
    //movie1 movie2 或空
    public string movie;
    public string desc;
    public string model;
    //对话框位置，距顶部的百分比
    public int style;
    //0结束
    public int next_id;
}
