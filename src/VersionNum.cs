/// <summary>
/// A version "major.minor.patch"; missing or unreadable parts count as 0.
/// </summary>
public class VersionNum
{
    int _major;
    int _minor;
    int _patch;

    public VersionNum(string str)
    {
        var parts = (str ?? string.Empty).Trim().Split('.');
        int.TryParse(parts[0], out _major);
        if (parts.Length > 1)
            int.TryParse(parts[1], out _minor);
        if (parts.Length > 2)
            int.TryParse(parts[2], out _patch);
    }

    public bool IsMajorMinorEqual(VersionNum other)
    {
        return _major == other._major && _minor == other._minor;
    }

    /// <summary>
    /// True when this major.minor is older than other's; the patch is not compared.
    /// </summary>
    public bool IsMajorMinorLess(VersionNum other)
    {
        return _major < other._major || (_major == other._major && _minor < other._minor);
    }

    public override string ToString()
    {
        return _major + "." + _minor + "." + _patch;
    }
}
