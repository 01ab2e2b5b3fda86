using UnityEngine;

public static class SimpleUtils
{
    /// <summary>
    /// A sprite over the whole texture, pivot at the centre; tex must be a Texture2D.
    /// </summary>
    public static Sprite CreateSprite(Texture tex)
    {
        var t = tex as Texture2D;
        return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
    }
}
