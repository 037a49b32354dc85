/*
 * Shows the reward popup for one fight result and hides it again on close. The title is chosen by
 * batch and filled with the level. Every resource string and every fragment won becomes a "name x
 * count" entry, and the entries are joined with "、".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The result of a fight or raid: the tier, the rewards of each battle and the word fragments won.
/// </summary>
public class MagicGirlAwardPanel : BaseMonoBehaviour
{
    public UILabel titleTxt;
    public UILabel resTxt;
    public UILabel itemTxt;
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
    }

    private void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }

    public void show(MagicGirlPanel.FightBackInfo info)
    {
        gameObject.SetActive(true);
        // A batch of 1 takes titleTxt2 and any other batch takes titleTxt1; {0} in either receives
        // info.level.
        titleTxt.text = string.Format(Manager.Language.GetString(info.batch == 1 ? "MagicGirlAwardPanel.titleTxt2" : "MagicGirlAwardPanel.titleTxt1"), info.level);
        List<string> names = new List<string>();
        foreach (string res in info.resList)
        {
            // One resource string can hold several pairs, and each pair adds its own entry.
            foreach (ItemInfo item in ResInfo.str2itemList(res))
            {
                names.Add(ItemConstants.getColorNameByQuality(item) + "x" + item.num);
            }
        }
        resTxt.text = string.Join("、", names.ToArray());
        // The same list is reused for the fragments, so it must be emptied first.
        names.Clear();
        foreach (DictionaryEntry de in info.itemList)
        {
            // Each key of itemList indexes charsList to get the fragment's text, and its value is
            // the count.
            names.Add(Data.activity.actMagicGirl.charsList[de.Key] + "x" + de.Value);
        }
        itemTxt.text = string.Join("、", names.ToArray());
    }
}
