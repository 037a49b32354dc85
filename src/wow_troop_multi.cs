/// <summary>
/// A row of the wow_troop_multi table: the soldiers' name for the master hero's job, keyed by the job.
/// </summary>
public class wow_troop_multi
{
    public string name;
}
