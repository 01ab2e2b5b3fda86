// Stand-in for the project's Core.Utils namespace until its GameTools comes into src: the ad managers only name it in using lines.
namespace Core.Utils
{
	static class NamespacePlaceholder
	{
	}
}
