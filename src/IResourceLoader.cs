using UnityEngine;

/// <summary>
/// Resolves the resource ids that UI components keep.
/// </summary>
public interface IResourceLoader
{
    Sprite SpriteFromId(Component comp, string id);
    Texture TextureFromId(Component comp, string id);
    Font FontFromId(Component comp, string id);
    string LangFromId(Component comp, string id);
}
