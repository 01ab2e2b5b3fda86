// Stand-in for the project's modified UnityEngine.UI interfaces (ITextOwner, IResourceOwner, IResourceLoader): text widgets and components that re-resolve their resource ids.
namespace UnityEngine.UI
{
    public interface ITextOwner
    {
        string text { get; set; }
    }

    public interface IResourceLoader
    {
        Sprite SpriteFromId(Component comp, string id);
        Texture TextureFromId(Component comp, string id);
        Font FontFromId(Component comp, string id);
        string LangFromId(Component comp, string id);
    }

    public interface IResourceOwner
    {
        void LoadResource(IResourceLoader loader);
    }
}
