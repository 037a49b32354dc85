using DG.Tweening;
using LitJson;
using UnityEngine;

/// <summary>
/// The popup of one science tile: its level and the upgrade button.
/// </summary>
public class Wow3ScienceAllpopupPanel : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel levelTxt;
    public GameObject upBtn;
    public GameObject closeBtn;

    private int _id;

    void Awake()
    {
        TransformUtils.setText(upBtn.transform, "Label", Manager.Language.GetString("Wow3ScienceAllpopupPanel.upTxt"));
        UIEventListener.Get(upBtn).onClick = onClick;
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go == upBtn)
        {
            JsonData send = new JsonData();
            send["id"] = _id;
            Socket.Send(CMD.WorldWar_upgradeTech, send);
        }
        else
        {
            hideMovie();
        }
    }

    /// <summary>
    /// Opens over the tile at pos; a science at its top level has no upgrade button.
    /// </summary>
    public void showMovie(int id, Vector3 pos)
    {
        _id = id;
        gameObject.SetActive(true);
        transform.position = pos;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.2f);
        wow_city_science config = Cache.WowCityScienceList[id];
        int level = Data.worldWar.scienceLevel(id);
        nameTxt.text = config.name;
        levelTxt.text = string.Format("Lv.{0}/{1}", level, config.level_max);
        upBtn.SetActive(level < config.level_max);
    }

    public void hideMovie()
    {
        gameObject.SetActive(false);
    }
}
