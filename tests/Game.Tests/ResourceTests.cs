/*
 * Checks the download and cache layer against real files. Filelists name each file with its hash
 * and size, and content is served from a local folder or a LocalHttp server. Downloads are stored
 * in the asset cache, and the local filelist on the next InitCache and BuildCacheList decides
 * which entries count as cached or lost. Each test calls Setup first, steps the engine with
 * RunUntil, and reads the cache counters and files on disk to confirm the outcome.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using resource;
using UnityEngine;
using Xunit;
using static ResTestUtil;

public class ResourceTests
{
    static Dictionary<string, byte[]> Files(params (string, byte[])[] fs)
    {
        var d = new Dictionary<string, byte[]>();
        // A later tuple with the same path replaces the earlier one.
        foreach (var f in fs) d[f.Item1] = f.Item2;
        return d;
    }

    [Fact]
    public void DownloadsOverHttpIntoTheCacheThenReadsTheCache()
    {
        Setup();
        string dir = NewDir("cdn");
        string list = WriteFiles(dir, Files(("data/a.txt", Utf8("hello {cdn}"))), versioned: true);
        using (var http = new LocalHttp(dir))
        {
            // The cache list is built from the remote filelist before it is installed, so the
            // manager knows which files belong in the cache.
            CacheManager.BuildCacheList(FileListUtils.ParseFilelist(http.Url, list, null));
            UseFilelist(http.Url, list);
            DownloadItem item = DownloadManager.GetDownload("data/a.txt");
            Assert.True(RunUntil(() => item.IsDone));
            Assert.Null(item.Error);
            Assert.Equal("hello {cdn}", item.Text);
            Assert.True(CacheManager.IsCached("data/a.txt"));
            // The file is stored under its plain name, without the hash and VERSION suffix it has
            // on the server.
            Assert.Equal("hello {cdn}", File.ReadAllText(Path.Combine(CacheManager.GetAssetPath(), "data/a.txt")));
            // A picture by its url: after CancelAll, asking again makes a new item.
            WriteFiles(dir, Files(("pic.png", Png(2, 2))));
            DownloadItem pic = DownloadManager.GetDownload(http.Url + "pic.png");
            Assert.True(RunUntil(() => pic.IsDone));
            DownloadManager.CancelAll();
            pic = DownloadManager.GetDownload(http.Url + "pic.png");
            Assert.False(pic.HasDestroy);
            Assert.True(RunUntil(() => pic.IsDone));
        }
        // The next request, server gone, reads the cached file at once.
        DownloadManager.RemoveCache(DownloadManager.GetDownload("data/a.txt"));
        // RemoveCache drops the item, but the cached file stays, so the synchronous request ends
        // at once with a file url.
        DownloadItem again = DownloadManager.GetDownload("data/a.txt", true);
        Assert.True(again.IsDone);
        Assert.StartsWith("file:///", again.Url);
        Assert.Equal("hello {cdn}", again.Text);
        // And the next start finds it in filelist.txt.
        CacheManager.InitCache();
        // Port 1 has no server; the counts come only from the local filelist written by the
        // download and the files on disk.
        CacheManager.BuildCacheList(FileListUtils.ParseFilelist("http://127.0.0.1:1/", list, null));
        Assert.Equal(1, CacheManager.GetCachedNum());
        Assert.Equal(0, CacheManager.GetLostNum());
    }

    [Fact]
    public void ABrokenCacheEntryIsDownloadedAgain()
    {
        Setup();
        string dir = NewDir("cdn");
        string list = WriteFiles(dir, Files(("a.txt", Utf8("again")), ("b.txt", Utf8("bbb"))), versioned: true);
        WriteFiles(CacheManager.GetAssetPath(), Files(("b.txt", Utf8("bbb"))));
        File.WriteAllText(CacheManager.GetLocalFilelistName(), list);
        CacheManager.InitCache();
        using (var http = new LocalHttp(dir))
        {
            CacheManager.BuildCacheList(FileListUtils.ParseFilelist(http.Url, list, null));
            UseFilelist(http.Url, list);
            // Both entries count as cached from the local filelist alone, even though a.txt has no
            // file on disk.
            Assert.Equal(2, CacheManager.GetCachedNum());
            // a.txt is in filelist.txt, but its file is gone.
            DownloadItem sync = DownloadManager.GetDownload("a.txt", true);
            Assert.True(RunUntil(() => sync.IsDone));
            Assert.Equal("again", sync.Text);
            File.Delete(Path.Combine(CacheManager.GetAssetPath(), "b.txt"));
            DownloadItem async = DownloadManager.GetDownload("b.txt");
            Assert.True(RunUntil(() => async.IsDone));
            Assert.Equal("bbb", async.Text);
            // Two requests, one for each file that had to be fetched again.
            Assert.Equal(2, http.Requests);
            Assert.True(File.Exists(Path.Combine(CacheManager.GetAssetPath(), "a.txt")));
        }
    }

    [Fact]
    public void DownloadsFromALocalFolder()
    {
        Setup();
        string dir = NewDir("local");
        var packed = new MemoryStream();
        using (var z = new System.IO.Compression.DeflateStream(packed, System.IO.Compression.CompressionLevel.Fastest))
            z.Write(Utf8("rows"), 0, 4);
        UseFilelist(FileUrl(dir), WriteFiles(dir, Files(("x.txt", Utf8("local")), ("y.txt", Utf8("sync")), ("d.bytes", packed.ToArray()))));
        // The name has no extension, yet x.txt is found by its base name.
        DownloadItem item = DownloadManager.GetDownload("x");
        // Even from a local folder an asynchronous request finishes only in a later frame.
        Assert.False(item.IsDone);
        Assert.True(RunUntil(() => item.IsDone));
        Assert.Equal("local", item.Text);
        Assert.Equal("sync", DownloadManager.GetDownload("y.txt", true).Text);
        Assert.Equal(Utf8("rows"), DownloadManager.GetDownload("d.bytes", true).DecodedBytes);
        // A local file is not copied into the cache.
        Assert.False(File.Exists(Path.Combine(CacheManager.GetAssetPath(), "x.txt")));
        // An unknown name ends at once with an error.
        Assert.True(DownloadManager.GetDownload("nothing").HasError);
    }

    [Fact]
    public void CacheManagerSortsCachedAndLostAndCacheLoaderFetchesTheLost()
    {
        Setup();
        string assets = CacheManager.GetAssetPath();
        WriteFiles(assets, Files(("a.txt", Utf8("aaa")), ("b.txt", Utf8("old"))));
        // The local entry for b.txt carries the hash "old", which does not match, so b.txt counts
        // as lost along with sub/c.txt, which is not local at all.
        File.WriteAllText(CacheManager.GetLocalFilelistName(), "a.txt," + Md5(Utf8("aaa")) + ",3\nb.txt,old,3\n");
        string dir = NewDir("cdn");
        string list = WriteFiles(dir, Files(("a.txt", Utf8("aaa")), ("b.txt", Utf8("newer")), ("sub/c.txt", Utf8("ccccccc"))), versioned: true);
        using (var http = new LocalHttp(dir))
        {
            CacheManager.InitCache();
            CacheManager.BuildCacheList(FileListUtils.ParseFilelist(http.Url, list, null));
            Assert.True(CacheManager.IsCached("a.txt"));
            Assert.True(CacheManager.IsLosted("b.txt"));
            Assert.True(CacheManager.IsLosted("sub/c.txt"));
            CacheManager.RemoveExpiredAssets();
            Assert.False(File.Exists(Path.Combine(assets, "b.txt")));

            var loader = new CacheLoader();
            loader.Init(CacheManager.GetLostedFiles(0));
            // 12 is the size of the lost files: "newer" is 5 bytes and "ccccccc" is 7.
            Assert.Equal(12, loader.GetTotal());
            // Load2Cache is run as a Task, which the Task.UpdateAll calls inside RunUntil move
            // forward.
            Task.Run(loader.Load2Cache());
            Assert.True(RunUntil(() => loader.IsDone));
            Assert.False(loader.HasError, loader.LastError);
            Assert.Equal(12, loader.GetLoaded());
            Assert.Equal(1f, IProgressHelper.GetRate(loader));
            Assert.Equal(3, CacheManager.GetCachedNum());
            Assert.Equal("ccccccc", File.ReadAllText(Path.Combine(assets, "sub/c.txt")));
        }
    }

    [Fact]
    public void CacheLoaderEndsWithAnErrorWhenTheServerLacksAFile()
    {
        Setup();
        string dir = NewDir("cdn");
        // The added line lists a file the server does not have, so its request gets a 404.
        string list = WriteFiles(dir, Files(("a.txt", Utf8("aaa"))), versioned: true) + "gone.txt,x,5\n";
        using (var http = new LocalHttp(dir))
        {
            CacheManager.BuildCacheList(FileListUtils.ParseFilelist(http.Url, list, null));
            var loader = new CacheLoader();
            loader.Init(CacheManager.GetLostedFiles(0));
            Task.Run(loader.Load2Cache());
            Assert.True(RunUntil(() => loader.IsDone));
            Assert.True(loader.HasError);
            Assert.True(CacheManager.IsCached("a.txt"));
            Assert.True(CacheManager.IsLosted("gone.txt"));
            // The failed file still counts toward the loaded amount, which reaches the total.
            Assert.Equal(loader.GetTotal(), loader.GetLoaded());
        }
    }

    [Fact]
    public void ALoaderGivesUpAfterItsOwnTimeOut()
    {
        Setup();
        // Takes the connection into its backlog and never answers.
        var silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        try
        {
            var loader = new WWWLoaderEx("http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/a.txt", 0, null);
            loader.time_out = 0.2f;
            loader.max_retry = 1;
            Assert.True(RunUntil(() => loader.IsDone, 5));
            // The expected text depends on BuilderConfig.lang_id.
            Assert.Equal(BuilderConfig.lang_id == "cn1" ? "超时" : "time out ", loader.Error);
            loader.Dispose();
            // A secure url that fails falls back to the backup ip, still over https.
            var secure = new WWWLoaderEx("https://127.0.0.1:1/a.txt", 0, "127.0.0.1");
            secure.max_retry = 1;
            Assert.True(RunUntil(() => secure.IsDone, 5));
            Assert.StartsWith("https://127.0.0.1:1/", secure.Url);
        }
        finally
        {
            // Stopped in finally so the port is released even when an assert fails.
            silent.Stop();
        }
    }

    [Fact]
    public void InvalidCacheOrABadFilelistLineMakesEntriesLostOnTheNextStart()
    {
        Setup();
        string assets = CacheManager.GetAssetPath();
        string list = WriteFiles(assets, Files(("a.txt", Utf8("aaa")), ("b.txt", Utf8("bbb"))));
        File.WriteAllText(CacheManager.GetLocalFilelistName(), list);
        CacheManager.InitCache();
        var remote = FileListUtils.ParseFilelist("http://127.0.0.1:1/", list, null);
        CacheManager.BuildCacheList(remote);
        // Invalidating a.txt takes effect at the next start, when it reads as lost while b.txt
        // stays cached.
        CacheManager.InvalidCache(remote["a.txt"]);

        CacheManager.InitCache();
        CacheManager.BuildCacheList(FileListUtils.ParseFilelist("http://127.0.0.1:1/", list, null));
        Assert.True(CacheManager.IsLosted("a.txt"));
        Assert.True(CacheManager.IsCached("b.txt"));

        // A local filelist with a bad line is dropped.
        File.WriteAllText(CacheManager.GetLocalFilelistName(), "a.txt,v,3\nempty.txt,v,0\n");
        CacheManager.InitCache();
        // InitCache deletes the local filelist, so every entry of the next build counts as lost.
        Assert.False(File.Exists(CacheManager.GetLocalFilelistName()));
        CacheManager.BuildCacheList(FileListUtils.ParseFilelist("http://127.0.0.1:1/", "a.txt,v,3\n", null));
        Assert.True(CacheManager.IsLosted("a.txt"));
    }

    [Theory]
    [InlineData("noext,v,1", "noext", "noext", null, null)]
    [InlineData("my--dir/v1.2/foo.ab,v,1", "my--dir/v1.2/foo.ab", "foo", ".ab", null)]
    [InlineData("atlas/f--q2.png,v,1", "atlas/f--q2.png", "f", ".png", "--q2")]
    [InlineData("a.b.png,v,1,1.2", "a.b.png", "a", ".png", null)]
    public void ParseInfoSplitsThePathIntoItsParts(string line, string rel, string basename, string ext, string fmts)
    {
        // The worked cases show the rules. The base name ends at the first dot of the file name
        // and before any "--" in it. The extension runs from the last dot. fmts keeps the "--"
        // part with its dashes. Dots and "--" in directories are ignored, and a fourth field does
        // not change these parts.
        resource.FileInfo info = FileListUtils.ParseInfo(line);
        Assert.Equal(rel, info.rel_pathname);
        Assert.Equal(basename, info.basename);
        Assert.Equal(ext, info.ext);
        Assert.Equal(fmts, info.fmts);
    }
}
