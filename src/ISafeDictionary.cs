/// <summary>
/// A SafeDictionary of any key and value types.
/// </summary>
public interface ISafeDictionary
{
}
