/*
 * show stores the slot and opens the popup. A type button sends WorldWar_makeRune with that slot
 * and the type number. Any click closes the popup without waiting for a reply.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// The rune formulas of a workshop slot: typeBtn1 to typeBtn3 craft the rune of that type.
/// </summary>
public class Wow3WorkshopFormula : BaseMonoBehaviour
{
    public GameObject closeBtn;

    private int _slot;

    void Awake()
    {
        UIEventListener.Get(closeBtn).onClick = onClick;
        for (int type = 1; type <= 3; type++)
        {
            GameObject btn = transform.Find("typeBtn" + type).gameObject;
            TransformUtils.setText(btn.transform, "Label", Manager.Language.GetString("Wow3WorkshopFormula.typeTxt." + type));
            UIEventListener.Get(btn).onClick = onClick;
        }
    }

    void onClick(GameObject go)
    {
        SoundUtils.PlaySFX(SoundUtils.effect.click);
        if (go != closeBtn)
        {
            JsonData send = new JsonData();
            send["slot"] = _slot;
            // The type comes from the button's name; for example, "typeBtn2" gives 2. A button
            // name with no number after "typeBtn" throws here, before the popup closes.
            send["type"] = int.Parse(go.name.Substring("typeBtn".Length));
            Socket.Send(CMD.WorldWar_makeRune, send);
        }
        gameObject.SetActive(false);
    }

    public void show(int slot)
    {
        _slot = slot;
        gameObject.SetActive(true);
    }
}
