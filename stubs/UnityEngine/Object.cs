// Stand-in for UnityEngine.Object (Unity engine): name, hideFlags, Unity's null rule, Destroy, Instantiate.
namespace UnityEngine
{
    public class Object
    {
    }
}
