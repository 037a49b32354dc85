/*
 * Shows a fortress garrison from _info, which the caller sets before calling showPanel. The heroes
 * are sorted by id and padded to five entries, and the soldier count is shown as num over max.
 * checkTroopInfo recomputes num from the heroes. The recruit button hides this panel and opens a
 * single, lazily loaded recruit panel that points back at it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The garrison of a fortress: its heroes' soldiers, and the way to the recruit screen for them.
/// </summary>
public class Wow3FortDetailPanel : BaseMonoBehaviour
{
    public GameObject recruitBtn;
    public UILabel numTxt;
    private Wow3RecruitPanel recruitPanel;

    public WorldWarData.FortTroopInfo _info;
    //驻军武将，按 id
    public List<WorldWarData.NewTroopHeroInfo> upInfoList;

    void Awake()
    {
        UIEventListener.Get(recruitBtn).onClick = delegate (GameObject go)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            gameObject.SetActive(false);
            if (recruitPanel == null)
            {
                // Loaded once under this panel's parent and reused on later clicks.
                recruitPanel = ToolKit.loadPrefab<Wow3RecruitPanel>("panles/Wow3RecruitPanel", transform.parent, "Wow3RecruitPanel");
            }
            // The fortress' recruit screen has no barracks.
            recruitPanel.armyPanel = null;
            recruitPanel.fortPanel = this;
            recruitPanel.show();
        };
    }

    public void showPanel()
    {
        gameObject.SetActive(true);
        upInfoList = new List<WorldWarData.NewTroopHeroInfo>();
        foreach (WorldWarData.NewTroopHeroInfo hero in _info.heroList.Values)
        {
            upInfoList.Add(hero);
        }
        // Hashtable order is unspecified, so sorting by heroid gives a fixed order: ids 12, 7 and
        // 30 become 7, 12 and 30.
        upInfoList.Sort((a, b) => a.heroid.CompareTo(b.heroid));
        while (upInfoList.Count < 5)
        {
            // Padding entries have heroid 0. With three heroes two blanks are added, and more than
            // five heroes are all kept.
            upInfoList.Add(new WorldWarData.NewTroopHeroInfo());
        }
        // num isn't recomputed here, so call checkTroopInfo first if the heroes changed.
        numTxt.text = string.Format("{0}/{1}", _info.num, _info.max);
    }

    public void checkTroopInfo()
    {
        _info.num = 0;
        // Every value must be a NewTroopHeroInfo, or the foreach cast throws.
        foreach (WorldWarData.NewTroopHeroInfo hero in _info.heroList.Values)
        {
            _info.num += hero.num;
        }
    }
}
