/// <summary>
/// An empty class with only a no-argument constructor and no other members.
/// </summary>
public class TileUtils
{
    public TileUtils()
    {
    }
}
