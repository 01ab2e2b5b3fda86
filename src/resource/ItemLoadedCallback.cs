/*
 * A void delegate type whose only parameter is a DownloadItem.
 */
namespace resource
{
    public delegate void ItemLoadedCallback(DownloadItem item);
}
