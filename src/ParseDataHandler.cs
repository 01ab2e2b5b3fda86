/// <summary>
/// Parses one named data blob; ParseDataThread runs it on its worker thread.
/// </summary>
public delegate void ParseDataHandler(string name, byte[] data);
