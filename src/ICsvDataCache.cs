/// <summary>
/// A CsvDataCache of any key and value types.
/// </summary>
public interface ICsvDataCache
{
}
