using System.Collections.Generic;

namespace resource
{
    /// <summary>
    /// The objects to load from an item's bundle before it counts as loaded.
    /// </summary>
    public delegate List<PreloadInfo> GetPreloadInfos(DownloadItem item);
}
