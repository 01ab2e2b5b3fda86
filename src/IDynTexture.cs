using UnityEngine;

/// <summary>
/// A texture that arrives later; listeners hear when it is there.
/// </summary>
public interface IDynTexture
{
    Texture Texture { get; }
    void AddListener(System.Action callback);
    void RemoveListener(System.Action callback);
}
