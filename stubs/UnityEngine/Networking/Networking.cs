// Stand-in for the UnityEngine.Networking namespace (Unity engine): src only names it in a using line.
namespace UnityEngine.Networking
{
    static class NamespacePlaceholder
    {
    }
}
