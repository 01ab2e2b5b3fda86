// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic (Unity UI): a colour and a CanvasRenderer beside it; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(CanvasRenderer))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;

        // Unity adds the required CanvasRenderer with the graphic.
        protected override void Awake()
        {
            if (GetComponent<CanvasRenderer>() == null)
                gameObject.AddComponent<CanvasRenderer>();
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
