/// <summary>
/// A rune's details with what its next upgrade takes: the unworn runes of its kind it needs,
/// against those there are.
/// </summary>
public class RuneDevSelPanel : RuneMsgPanel
{
    public UILabel needTxt;

    public override void show(WorldWarRuneData.RuneInfo info)
    {
        base.show(info);
        needTxt.text = string.Format(Manager.Language.GetString("RuneDevSelPanel.needTxt"), Cache.WowRuneEvolutionList[info.upgrade + 1].material_num, Data.worldwarrune.GetRuneCanUseCount(info.sysid, info.id));
    }
}
