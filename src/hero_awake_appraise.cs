/// <summary>
/// A row of the hero_awake_appraise table: what awakening costs a hero of that quality.
/// </summary>
public class hero_awake_appraise
{
    public int quality;
    public string req;
}
