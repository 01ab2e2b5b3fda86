using System.Collections.Generic;

/// <summary>
/// Named blobs gathered for one load (an assembly and its symbols).
/// </summary>
public class DataFile
{
    Dictionary<string, byte[]> _datas = new Dictionary<string, byte[]>();

    public void AddData(string name, byte[] bytes)
    {
        _datas[name] = bytes;
    }

    /// <summary>
    /// null when name was never added.
    /// </summary>
    public byte[] GetData2(string name)
    {
        byte[] bytes;
        _datas.TryGetValue(name, out bytes);
        return bytes;
    }
}
