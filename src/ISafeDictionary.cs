/// <summary>
/// Lets a loader fill any SafeDictionary without knowing its key and value types.
/// </summary>
public interface ISafeDictionary
{
    void Add(object key, object value);

    void Clear();
}
