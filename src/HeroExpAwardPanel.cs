/// <summary>
/// The popup when a change of equipment raises the class's set bonus.
/// </summary>
public class HeroExpAwardPanel : HeroExpWelfarePanel
{
    public override void show(new_equip_bonus bonus, int totalRate)
    {
        SoundUtils.PlaySFX("win");
        base.show(bonus, totalRate);
    }
}
