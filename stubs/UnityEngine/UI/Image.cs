// Stand-in for UnityEngine.UI.Image and RawImage (Unity UI, the project's modified version): the shown sprite or texture, and the sprite id an Image re-resolves; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, IResourceOwner
    {
        // "atlas/sprite", set with the prefab; read by reflection.
        private string m_Sprite_id;

        public Sprite sprite { get; set; }

        public void LoadResource(IResourceLoader loader)
        {
            if (!string.IsNullOrEmpty(m_Sprite_id))
                sprite = loader.SpriteFromId(this, m_Sprite_id);
        }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }
}
