/*
 * Pops up at the given position, grows from scale 0 to full size over 0.2 seconds using DOTween,
 * and lists sciences 4 to 7. The close button hides it at once, with no animation.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The popup of the shared button of sciences 4 to 7: the level of each.
/// </summary>
public class Wow3SciencePopupPanel : BaseMonoBehaviour
{
    public GameObject closeBtn;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = delegate (GameObject go)
        {
            SoundUtils.PlaySFX(SoundUtils.effect.click);
            hideMovie();
        };
    }

    public void showMovie(Vector3 pos)
    {
        gameObject.SetActive(true);
        transform.position = pos;
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, 0.2f);
        for (int id = 4; id <= 7; id++)
        {
            wow_city_science config = Cache.WowCityScienceList[id];
            // Each text reads name, current level and maximum level, for example "Name Lv.2/10".
            TransformUtils.setText(transform, "item" + id, string.Format("{0} Lv.{1}/{2}", config.name, Data.worldWar.scienceLevel(id), config.level_max));
        }
    }

    public void hideMovie()
    {
        gameObject.SetActive(false);
    }
}
