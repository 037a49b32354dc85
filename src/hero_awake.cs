/// <summary>
/// A row of the hero_awake table: one awakening step, keyed by its id.
/// </summary>
public class hero_awake
{
    public int id;
}
