// Stand-in for UnityEngine.CanvasGroup, CanvasRenderer and Camera (Unity engine): alpha and camera as plain values; nothing is drawn.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public sealed class CanvasRenderer : Component
    {
        float m_Alpha = 1f;

        public void SetAlpha(float alpha) { m_Alpha = alpha; }
    }

    public sealed class Camera : Behaviour
    {
    }
}
