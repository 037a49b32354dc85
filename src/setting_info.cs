/// <summary>
/// A row of the setting_info table: one game setting by key.
/// </summary>
public class setting_info
{
    public string key;
    public string value;
}
