using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// The packings of downloaded data: gzip (".gz" files, compressed bundles, Decompress and
/// Decompress2) and raw deflate (data files, DecompressFast).
/// </summary>
public static class ZipUtils
{
    public static byte[] Decompress(byte[] bytes)
    {
        return Inflate(new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress));
    }

    public static byte[] Decompress2(byte[] bytes)
    {
        return Decompress(bytes);
    }

    public static string Decompress2(byte[] bytes, Encoding encoding)
    {
        return encoding.GetString(Decompress(bytes));
    }

    public static byte[] DecompressFast(byte[] bytes)
    {
        return Inflate(new DeflateStream(new MemoryStream(bytes), CompressionMode.Decompress));
    }

    static byte[] Inflate(Stream s)
    {
        using (s)
        {
            var ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }
    }
}
