/// <summary>
/// A UI component that keeps resource ids and loads them again through a loader.
/// </summary>
public interface IResourceOwner
{
    void LoadResource(IResourceLoader loader);
}
