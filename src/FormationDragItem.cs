/// <summary>
/// The drag handle of a hero in the formation screen's list.
/// </summary>
public class FormationDragItem : UIDragDropItem
{
    public HeroNewFormationList scroll;
    public NewFormationPanel formation;
}
