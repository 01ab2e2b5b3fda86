using System.Text;
using resource;

/// <summary>
/// Reports download items that were destroyed (ClearAll) but are still kept alive by someone.
/// </summary>
public static class LeakManager
{
    public static string Dump()
    {
        var sb = new StringBuilder();
        int count = 0;
        foreach (DownloadItem item in DownloadManager.DebugGetAllDownloads())
        {
            if (item.HasDestroy)
            {
                count++;
                sb.AppendFormat("  {0}\n", item);
            }
        }
        sb.Insert(0, string.Format("LeakManager, destroyed items alive:{0}\n", count));
        return sb.ToString();
    }
}
