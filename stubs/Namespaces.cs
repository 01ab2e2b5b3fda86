// Stand-in for the namespaces uLink, tg.common and com.meldelor.utility (outside libraries): src only names them in using lines.
namespace uLink
{
    static class NamespacePlaceholder
    {
    }
}

namespace tg.common
{
    static class NamespacePlaceholder
    {
    }
}

namespace com.meldelor.utility
{
    static class NamespacePlaceholder
    {
    }
}
