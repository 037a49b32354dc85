/*
 * Shows a localized notice panel once per run. The static isShow flag makes the first show call
 * display the panel for one second, then hide it and run the callback. Any later call runs the
 * callback at once.
 */
using UnityEngine;
using DG.Tweening;
using System;
using LitJson;
public class BanquanPanel : BaseMonoBehaviour
{
    public GameObject black;
    private UILabel tip1;
    private UILabel tip2;
    private UILabel tip3;

    public UILabel noLogoTip;

    public static bool isShow;

    void Awake()
    {
        tip1 = transform.Find("tip1").GetComponent<UILabel>();
        tip2 = transform.Find("tip2").GetComponent<UILabel>();
        tip3 = transform.Find("tip3").GetComponent<UILabel>();
        tip1.text = Manager.Language.GetString("BanquanPanel.tip1");
        tip2.text = Manager.Language.GetString("BanquanPanel.tip2");
        tip3.text = Manager.Language.GetString("BanquanPanel.tip3");

        // The third tip is hidden and the no-logo tip is shown, so only tip1, tip2 and noLogoTip
        // are visible.
        tip3.gameObject.SetActive(false);
        noLogoTip.gameObject.SetActive(true);

    }

    public void Start()
    {
    }


    public void show(System.Action callback)
    {

        if (isShow)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
        isShow = true;

        gameObject.SetActive(true);
        // The callback fires only after the panel hides, so callers chaining steps wait the full
        // second. A null callback is skipped.
        MovieUtils.delayCall(gameObject, 1f, () =>
        {
            gameObject.SetActive(false);
            if (callback != null)
            {
                callback();
            }
        });
       
    }
    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        gameObject.SetActive(false);
    }

}
