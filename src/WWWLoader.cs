/// <summary>
/// WWWLoaderEx under its other name: a plain url, no size, no backup ip.
/// </summary>
public class WWWLoader : WWWLoaderEx
{
    public WWWLoader(string url)
        : base(url, 0, null)
    {
    }
}
