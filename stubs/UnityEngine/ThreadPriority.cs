// Stand-in for UnityEngine.ThreadPriority (Unity engine): a WWW's or loading thread's priority, a plain value here.
namespace UnityEngine
{
    public enum ThreadPriority
    {
        Low = 0,
        BelowNormal = 1,
        Normal = 2,
        High = 4
    }
}
