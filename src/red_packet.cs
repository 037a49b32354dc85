/// <summary>
/// A row of the red_packet table: what one red packet holds.
/// </summary>
public class red_packet
{
    public int id;
    public string res;
}
