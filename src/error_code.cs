/// <summary>
/// A row of the error_code table: the text shown for a server error code.
/// </summary>
public class error_code
{
    public int id;
    public string desc;
}
