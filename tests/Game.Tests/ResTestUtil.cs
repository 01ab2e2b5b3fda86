/*
 * Builds the fixtures shared by the resource and launcher tests. Setup resets the engine, the
 * download queue and an empty asset cache before each test. Frame and RunUntil advance the engine
 * one step and the Task clock 34 units at a time until a condition holds. The file helpers write
 * content plus a matching filelist, optionally under versioned names. The byte builders produce
 * zip bundles and valid PNG images. LocalHttp answers GET requests from a folder so downloads go
 * over a real socket.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using resource;
using UnityEngine;

// Shared set-up of the resource tests: one persistent folder for the process (App keeps its asset
// path), a Task clock that only goes forward, bundle files in the stand-in's zip format, and a
// small http server on 127.0.0.1.
static class ResTestUtil
{
    public static readonly string Root = Path.Combine(Path.GetTempPath(), "res_tests_" + Environment.ProcessId);
    /// <summary>
    /// Frame adds 34 to this before each Task.UpdateAll, so tasks see a value that grows by the
    /// same step every frame and is never reset between tests.
    /// </summary>
    static int s_ms = 1000000000;
    /// <summary>
    /// Limits DownloadManager.Init to one call per process, while Setup starts the other managers
    /// again on every call.
    /// </summary>
    static bool s_init;

    // The test host is ended without an exit event, so each run removes the folders of ended runs.
    static ResTestUtil()
    {
        foreach (string d in Directory.GetDirectories(Path.GetTempPath(), "res_tests_*"))
        {
            int pid;
            // A folder named res_tests_4242 gives 4242. A suffix that is not a number, or a
            // process still alive (this one included), keeps the folder.
            if (!int.TryParse(d.Substring(d.LastIndexOf('_') + 1), out pid) || Alive(pid))
                continue;
            // A folder still in use fails to delete; the error is swallowed and the folder is
            // tried again on a later start.
            try { Directory.Delete(d, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }

    static bool Alive(int pid)
    {
        // GetProcessById throws ArgumentException when no process has that id, which counts as
        // ended.
        try { return !Process.GetProcessById(pid).HasExited; }
        catch (ArgumentException) { return false; }
    }

    public static string Persist { get { return Path.Combine(Root, "persist"); } }

    // A clean scene, an empty cache, the managers started once.
    public static void Setup()
    {
        EngineLoop.Reset();
        // Pending downloads of the previous test are cancelled before the cache folder under them
        // is removed.
        DownloadManager.CancelAll();
        // Items of earlier tests go, and with them what UIResPool holds weakly.
        GC.Collect();
        GC.WaitForPendingFinalizers();
        // The same folder every time, set before the cache manager is asked for its asset path.
        Application.persistentDataPath = Persist;
        string assets = CacheManager.GetAssetPath();
        if (Directory.Exists(assets))
            Directory.Delete(assets, true);
        // The asset folder is recreated empty so each test starts with no cached files before
        // InitCache reads it.
        Directory.CreateDirectory(assets);
        CacheManager.InitCache();
        BundleManager.Init();
        if (!s_init)
        {
            s_init = true;
            DownloadManager.Init();
        }
    }

    public static void Frame()
    {
        EngineLoop.Step();
        Task.UpdateAll(s_ms += 34);
    }

    public static bool RunUntil(Func<bool> done, float seconds = 10)
    {
        var sw = Stopwatch.StartNew();
        // The condition is checked before any frame, so one that already holds returns true
        // without stepping; the limit is wall-clock seconds, not frames.
        while (!done())
        {
            if (sw.Elapsed.TotalSeconds > seconds)
                return false;
            Frame();
            // Gives the server and download threads time to run between frames.
            Thread.Sleep(2);
        }
        return true;
    }

    public static string NewDir(string name)
    {
        // Eight hex characters of a new Guid make the folder unique, so tests may pass the same
        // name.
        string dir = Path.Combine(Root, name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>
    /// The trailing slash lets relative paths be appended straight to the url.
    /// </summary>
    public static string FileUrl(string dir) { return "file:///" + dir + "/"; }

    // Writes the files under dir and returns their filelist text ("path,md5,size" lines).
    public static string WriteFiles(string dir, Dictionary<string, byte[]> files, bool versioned = false)
    {
        var sb = new StringBuilder();
        foreach (var kv in files)
        {
            string md5 = Md5(kv.Value);
            // With versioned set, "a.txt" with hash h is stored as "a.txt.h.VERSION", while its
            // filelist line still names "a.txt".
            string path = Path.Combine(dir, kv.Key + (versioned ? "." + md5 + ".VERSION" : ""));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, kv.Value);
            sb.AppendFormat("{0},{1},{2}\n", kv.Key, md5, kv.Value.Length);
        }
        return sb.ToString();
    }

    public static FileList UseFilelist(string basepath, string text)
    {
        FileList fl = FileList.Parse(basepath, text);
        FileManager.SetFilelist(fl, false);
        return fl;
    }

    /// <summary>
    /// Lower-case hex of the MD5 hash, the form written into the filelist lines.
    /// </summary>
    public static string Md5(byte[] b) { return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(b)).ToLowerInvariant(); }

    // A bundle: a zip archive, one entry an asset named by its file name.
    public static byte[] Bundle(params (string name, byte[] data)[] entries)
    {
        var ms = new MemoryStream();
        // leaveOpen keeps ms usable after the archive is disposed; disposing writes the zip's
        // closing directory, so the bytes are read only afterwards.
        using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            foreach (var e in entries)
                using (var s = zip.CreateEntry(e.name).Open())
                    s.Write(e.data, 0, e.data.Length);
        return ms.ToArray();
    }

    public static byte[] Utf8(string s) { return Encoding.UTF8.GetBytes(s); }

    // A real PNG of w x h grey pixels.
    public static byte[] Png(int w, int h)
    {
        var raw = new MemoryStream();
        // Each row is one filter byte 0 followed by w * 3 zero bytes, three bytes a pixel.
        for (int y = 0; y < h; y++) { raw.WriteByte(0); raw.Write(new byte[w * 3], 0, w * 3); }
        var z = new MemoryStream();
        using (var zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
        var ihdr = new byte[13];
        // Width and height big-endian, bit depth 8, colour type 2 (RGB), as the PNG header
        // requires; the remaining header bytes stay 0.
        BE(ihdr, 0, w); BE(ihdr, 4, h); ihdr[8] = 8; ihdr[9] = 2;
        Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
        return png.ToArray();
    }

    /// <summary>
    /// Writes v as four bytes, most significant first.
    /// </summary>
    static void BE(byte[] b, int at, int v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var head = new byte[8];
        // The length field counts only the data, not the type or the CRC.
        BE(head, 0, data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
        s.Write(head, 0, 8); s.Write(data, 0, data.Length);
        // The CRC-32 covers the four type bytes and the data, not the length, starting from all
        // ones and inverted at the end.
        uint crc = 0xffffffff;
        foreach (byte x in new ArraySegment<byte>(head, 4, 4)) crc = Crc(crc, x);
        foreach (byte x in data) crc = Crc(crc, x);
        var tail = new byte[4];
        BE(tail, 0, (int)~crc);
        s.Write(tail, 0, 4);
    }

    static uint Crc(uint c, byte b)
    {
        c ^= b;
        // One bit at a time with the reflected CRC-32 polynomial.
        for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1;
        return c;
    }
}

// Serves a folder over http on 127.0.0.1 (a free port), one request a connection; stops on Dispose.
sealed class LocalHttp : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port; the real one is read from LocalEndpoint after
    /// Start.
    /// </summary>
    readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
    readonly string _dir;
    public int Requests;
    public readonly List<string> Paths = new List<string>();
    public string Url { get; }

    public LocalHttp(string dir)
    {
        _dir = dir;
        _listener.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)_listener.LocalEndpoint).Port + "/";
        // A background thread, so a server left running never keeps the process alive.
        new Thread(Accept) { IsBackground = true }.Start();
    }

    void Accept()
    {
        while (true)
        {
            TcpClient c;
            // Stop makes the blocking accept throw, which ends this loop.
            try { c = _listener.AcceptTcpClient(); }
            catch (SocketException) { return; }
            catch (ObjectDisposedException) { return; }
            new Thread(() => Serve(c)) { IsBackground = true }.Start();
        }
    }

    // A client that goes away mid-answer (a disposed WWW) ends only its own connection.
    void Serve(TcpClient c)
    {
        try { Answer(c); }
        catch (IOException) { }
        catch (SocketException) { }
        catch (ObjectDisposedException) { }
    }

    void Answer(TcpClient c)
    {
        using (c)
        using (var s = c.GetStream())
        {
            var req = new StringBuilder();
            var buf = new byte[1];
            // Reads one byte at a time until the blank line that ends the headers, or until the
            // stream closes; any request body is ignored.
            while (!req.ToString().EndsWith("\r\n\r\n") && s.Read(buf, 0, 1) == 1)
                req.Append((char)buf[0]);
            // Connections are served on separate threads, hence the atomic increment and the lock
            // on Paths.
            Interlocked.Increment(ref Requests);
            // "GET /data/a.txt?x=1 HTTP/1.1" gives "data/a.txt": the second token, with its query
            // and leading slash removed.
            string path = req.ToString().Split(' ')[1].Split('?')[0].TrimStart('/');
            lock (Paths) Paths.Add(path);
            string file = Path.Combine(_dir, Uri.UnescapeDataString(path));
            byte[] body = File.Exists(file) ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
            string status = File.Exists(file) ? "200 OK" : "404 Not Found";
            // Connection: close together with a Content-Length lets the client read the whole body
            // and expect no second request on this socket.
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            s.Write(head, 0, head.Length);
            s.Write(body, 0, body.Length);
        }
    }

    /// <summary>
    /// Stopping the listener ends the accept loop; connections already being served finish on their
    /// own threads.
    /// </summary>
    public void Dispose() { _listener.Stop(); }
}
