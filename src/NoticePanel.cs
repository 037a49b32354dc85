/*
 * Shows the notice list: show adds one tab button per notice and displays the first notice. Each
 * button is named "btn" plus its index, and onBtnClick parses that name to find which notice to
 * show. The panel destroys itself when it is closed or given an empty list.
 */
using UnityEngine;

public class NoticePanel : BaseMonoBehaviour
{
    public GameObject closeBtn;
    public UIGrid btnGrid;
    public GameObject btnItem;
    public NoticeScrollItem noticeItem;
    public NoticeScrollView list;

    private NoticeInfo _noticeInfo;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        btnItem.SetActive(false);
    }

    new public void Start()
    {
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (closeBtn == go)
        {
            Destroy(gameObject);
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// An empty list destroys the panel at once; the first tab is toggled on and its notice shown,
    /// and the grid is repositioned after all tabs are added.
    /// </summary>
    public void show(NoticeInfo noticeInfo)
    {
        if (noticeInfo.list.Count == 0)
        {
            Destroy(gameObject);
            return;
        }
        gameObject.SetActive(true);
        _noticeInfo = noticeInfo;
        for (int i = 0; i < noticeInfo.list.Count; i++)
        {
            GameObject item = NGUITools.AddChild(btnGrid.gameObject, btnItem);
            item.SetActive(true);
            UILabel label = item.transform.Find("Animation/txt").GetComponent<UILabel>();
            label.text = noticeInfo.list[i].title;
            UISprite setSprite = item.transform.Find("descSp").GetComponent<UISprite>();
            setSprite.spriteName = getSpStr(noticeInfo.list[i].tag);
            if (i == 0)
            {
                UIToggle toggle = item.GetComponent<UIToggle>();
                toggle.value = true;
                noticeItem.show(noticeInfo.list[i]);
            }

            item.name = "btn" + i;
            UIEventListener.Get(item).onClick = onBtnClick;
        }
        btnGrid.Reposition();
    }

    #region 根据服务端返回的类型，公告，公告，活动分类，设置前缀logo公告tongzhi
    /// <summary>
    /// "1" gives gengxin, "2" gives huod, and anything else, including null, gives tongzhi.
    /// </summary>
    private string getSpStr(string type)
    {
        if (type == "1")
        {
            return "gengxin";
        }
        else if (type == "2")
        {
            return "huod";
        }
        else
        {
            return "tongzhi";
        }
    }
    #endregion
    /// <summary>
    /// Substring(3) removes the "btn" prefix, so "btn12" shows notice 12.
    /// </summary>
    private void onBtnClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        int num = System.Convert.ToInt32(go.name.Substring(3));
        noticeItem.show(_noticeInfo.list[num]);
    }
}
