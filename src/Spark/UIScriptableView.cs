using System;
using LuaInterface;
using SLua;
using UnityEngine;

namespace Spark
{
	/// <summary>
	/// A view whose behaviour is written in Lua. Initialize and GetComponents are Lua C functions:
	/// Initialize ties a Lua view table to its GameObject, GetComponents hands Lua its named parts.
	/// </summary>
	public class UIScriptableView : UIView
	{
		// UIScriptableView.Initialize(self, gameObject): sets self.view and self.gameObject and
		// returns the view.
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int Initialize(IntPtr l)
		{
			try
			{
				LuaTable self;
				LuaObject.checkType(l, 1, out self);
				GameObject go;
				LuaObject.checkType(l, 2, out go);
				if (self == null || go == null)
					throw new ArgumentException("Initialize(self, gameObject) needs the view table and its GameObject");
				var view = new UIScriptableView();
				view.gameObject = go;
				self["view"] = view;
				self["gameObject"] = go;
				LuaObject.pushValue(l, true);
				LuaObject.pushValue(l, view);
				return 2;
			}
			catch (Exception e)
			{
				return LuaObject.error(l, e);
			}
		}

		// UIScriptableView.GetComponents(self): a table of the view's descendants by name (the
		// first one of each name).
		[MonoPInvokeCallback(typeof(LuaCSFunction))]
		public static int GetComponents(IntPtr l)
		{
			try
			{
				LuaTable self;
				LuaObject.checkType(l, 1, out self);
				var view = self == null ? null : self["view"] as UIScriptableView;
				if (view == null)
					throw new ArgumentException("GetComponents(self) needs a view table made by Initialize");
				var parts = new LuaTable(l);
				Collect(view.gameObject.transform, parts);
				LuaObject.pushValue(l, true);
				LuaObject.pushValue(l, parts);
				return 2;
			}
			catch (Exception e)
			{
				return LuaObject.error(l, e);
			}
		}

		static void Collect(Transform t, LuaTable parts)
		{
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				if (parts[child.name] == null)
					parts[child.name] = child.gameObject;
				Collect(child, parts);
			}
		}
	}
}
