/// <summary>
/// A row of the guide_trigger table: the guide that a trigger starts, keyed by the trigger.
/// </summary>
public class guide_trigger
{
    public int guide_id;
}
