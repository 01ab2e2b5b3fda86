// Stand-in for SLua.LuaObject (SLua library), its push of Unity objects: as userdata, a destroyed or null one as nil.
using System;

namespace SLua
{
	public partial class LuaObject
	{
		// A Unity object converts to bool implicitly, and overload resolution prefers that to object:
		// without this overload pushValue(l, someComponent) would push a boolean.
		public static void pushValue(IntPtr l, UnityEngine.Object o)
		{
			if (o == null)
				pushVar(l, null);
			else
				pushVar(l, o);
		}
	}
}
