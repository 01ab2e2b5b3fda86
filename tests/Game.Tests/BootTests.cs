using System;
using System.IO;
using Xunit;

public class BootTests
{
    [Fact]
    public void VersionNumComparesMajorMinorOnly()
    {
        var v = new VersionNum("1.2.9");
        Assert.True(v.IsMajorMinorEqual(new VersionNum("1.2.0")));
        Assert.False(v.IsMajorMinorEqual(new VersionNum("1.3.0")));
        Assert.False(v.IsMajorMinorEqual(new VersionNum("2.2.9")));
        Assert.True(v.IsMajorMinorLess(new VersionNum("1.10")));
        Assert.True(v.IsMajorMinorLess(new VersionNum("2.0.0")));
        Assert.False(v.IsMajorMinorLess(new VersionNum("1.2.10")));
        Assert.False(v.IsMajorMinorLess(new VersionNum("0.9.9")));
        Assert.Equal("1.2.9", v.ToString());
    }

    [Fact]
    public void LocalIniFileStartsEmptyOnAFirstRunAndSavesItsVersion()
    {
        var dir = Path.Combine(Path.GetTempPath(), "boot-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            var fname = Path.Combine(dir, "version.txt");
            var first = new LocalIniFile();
            first.Load(fname);
            Assert.Null(first.GetDllVer());
            Assert.False(File.Exists(fname));

            first.SetDllVer("7");
            var next = new LocalIniFile();
            next.Load(fname);
            Assert.Equal("7", next.GetDllVer());
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
