/*
 * Exposes Spark.UITableView to Lua through SLua. Each static function takes the Lua state, reads
 * the table view from stack slot 1 with checkSelf and its arguments from slot 2 onward, then calls
 * the member with the same name. On success it pushes true followed by any result, and returns how
 * many values it pushed. Overloads are chosen by stack size, except GetDataIndex, which chooses by
 * argument type. reg puts every function into the type table in a fixed order: it opens the table
 * first, adds the members, and builds the metatable last.
 */
using System;
using SLua;
using LuaInterface;
public class Lua_Spark_UITableView : LuaObject
{
	public Lua_Spark_UITableView() {}
	/// <summary>
	/// Runs when Lua constructs the type. No arguments are read, so any passed from Lua are ignored
	/// and the parameterless constructor is always used. It returns two values: true and the new
	/// instance.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int constructor(IntPtr l)
	{
		try
		{
			Spark.UITableView o = new Spark.UITableView();
			pushValue(l, true);
			pushValue(l, o);
			return 2;
		}	
		catch(Exception e)
		{
			// Any exception thrown while constructing is passed to error, and error's return value
			// becomes the count of Lua results.
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int AddData(IntPtr l)
	{
		try
		{
			// lua_gettop counts every stack slot, including self in slot 1. A call t:AddData(x)
			// therefore gives count 2 and picks the one-argument overload, while t:AddData(x, "s")
			// gives count 3.
			int count = LuaDLL.lua_gettop(l);
			if(count == 2)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				// The data in slot 2 is read as System.Object with no narrower type test, so any
				// Lua value can be added.
				checkType<System.Object>(l,2,out a1);
				self.AddData(a1);
				pushValue(l,true);
				return 1;
			}
			else if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				System.String a2;
				// The string in slot 3 is passed as the second argument of the two-parameter
				// AddData overload.
				checkType(l,3,out a2);
				self.AddData(a1,a2);
				pushValue(l,true);
				return 1;
			}
			// Reached for any other stack size, for example t:AddData() with count 1 or
			// t:AddData(a, b, c) with count 4. Lua gets false and a message string instead of an
			// error, so a caller must check the first result.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int AddDataAt(IntPtr l)
	{
		try
		{
			// The position comes first, read as Int32 from slot 2, and the data comes after it
			// from slot 3. Count 3 means position and data; count 4 also passes a string from slot
			// 4.
			int count = LuaDLL.lua_gettop(l);
			if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				object a2;
				checkType<System.Object>(l,3,out a2);
				self.AddDataAt(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count == 4)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				object a2;
				checkType<System.Object>(l,3,out a2);
				System.String a3;
				checkType(l,4,out a3);
				self.AddDataAt(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetData(IntPtr l)
	{
		try
		{
			int count = LuaDLL.lua_gettop(l);
			// Both of SetData's leading arguments are untyped objects, read from slots 2 and 3.
			// Count 3 calls the two-parameter overload, and count 4 adds a string from slot 4.
			if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				object a2;
				checkType<System.Object>(l,3,out a2);
				self.SetData(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count == 4)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				object a2;
				checkType<System.Object>(l,3,out a2);
				System.String a3;
				checkType(l,4,out a3);
				self.SetData(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetDataAt(IntPtr l)
	{
		try
		{
			int count = LuaDLL.lua_gettop(l);
			// SetDataAt has the same layout as AddDataAt: an Int32 position in slot 2, data in
			// slot 3 and an optional string in slot 4.
			if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				object a2;
				checkType<System.Object>(l,3,out a2);
				self.SetDataAt(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count == 4)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				object a2;
				checkType<System.Object>(l,3,out a2);
				System.String a3;
				checkType(l,4,out a3);
				self.SetDataAt(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			// Stack sizes other than 3 or 4 get false and the message, and nothing on the table
			// view changes.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int RemoveData(IntPtr l)
	{
		try
		{
			 // RemoveData does not check the stack size. Only slot 2 is read, so any extra Lua
			 // arguments are ignored.
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			object a1;
			checkType<System.Object>(l,2,out a1);
			self.RemoveData(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int RemoveDataAt(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			System.Int32 a1;
			// The position is read as Int32 from slot 2 and handed to RemoveDataAt unchanged.
			checkType(l,2,out a1);
			self.RemoveDataAt(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetData(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableViewCell a1;
			// Slot 2 must convert to a Spark.UITableViewCell. Unlike the data-taking methods, this
			// one does not accept an arbitrary object.
			checkType<Spark.UITableViewCell>(l,2,out a1);
			System.Object ret = self.GetData(a1);
			pushValue(l,true);
			// The data object comes back as the second value, after the true flag.
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetDataAt(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// The data at the Int32 position from slot 2 is returned as the second Lua value.
			System.Object ret = self.GetDataAt(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetDisable(IntPtr l)
	{
		try
		{
			// Count 3 passes the data and one Boolean. Count 4 passes a second Boolean from slot 4
			// to the three-parameter SetDisable overload.
			int count = LuaDLL.lua_gettop(l);
			if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				self.SetDisable(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count == 4)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				System.Boolean a3;
				checkType(l,4,out a3);
				self.SetDisable(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetDisableAt(IntPtr l)
	{
		try
		{
			// This is the position-based form of SetDisable: an Int32 in slot 2, then one or two
			// Booleans, chosen by count 3 or 4.
			int count = LuaDLL.lua_gettop(l);
			if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				self.SetDisableAt(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count == 4)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				System.Boolean a3;
				checkType(l,4,out a3);
				self.SetDisableAt(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetSelect(IntPtr l)
	{
		try
		{
			// Selection by data item uses the same layout as SetDisable: data, one Boolean, and an
			// optional second Boolean when the count is 4.
			int count = LuaDLL.lua_gettop(l);
			if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				self.SetSelect(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count == 4)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				System.Boolean a3;
				checkType(l,4,out a3);
				self.SetSelect(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int SetSelectAt(IntPtr l)
	{
		try
		{
			// Selection by position: an Int32 in slot 2 and one or two Booleans. Any other count
			// gets false and the message.
			int count = LuaDLL.lua_gettop(l);
			if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				self.SetSelectAt(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(count == 4)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Boolean a2;
				checkType(l,3,out a2);
				System.Boolean a3;
				checkType(l,4,out a3);
				self.SetSelectAt(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetDataIndex(IntPtr l)
	{
		try
		{
			int count = LuaDLL.lua_gettop(l);
			// The branches are tested in order and the first match wins. matchType checks the
			// argument at index 2 against the given type, and Spark.UITableViewCell is tested before
			// System.Object, which matches any value.
			if(matchType(l,count,2,typeof(Spark.UITableViewCell)))
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				Spark.UITableViewCell a1;
				checkType<Spark.UITableViewCell>(l,2,out a1);
				// The Int32 index found for the cell is pushed after true.
				System.Int32 ret = self.GetDataIndex(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			else if(matchType(l,count,2,typeof(System.Object)))
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				object a1;
				checkType<System.Object>(l,2,out a1);
				System.Int32 ret = self.GetDataIndex(a1);
				pushValue(l,true);
				pushValue(l,ret);
				return 2;
			}
			// Reached when neither matchType test accepts slot 2.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetCell(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			object a1;
			checkType<System.Object>(l,2,out a1);
			// The data object in slot 2 is looked up and the matching Spark.UITableViewCell is
			// returned as the second value.
			Spark.UITableViewCell ret = self.GetCell(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int GetCellAt(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// Same as GetCell, but the lookup uses the Int32 position in slot 2.
			Spark.UITableViewCell ret = self.GetCellAt(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Clear(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			System.Boolean a1;
			// Clear needs a Boolean in slot 2. There is no count check and no overload without the
			// flag.
			checkType(l,2,out a1);
			self.Clear(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int Refresh(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			// Refresh reads nothing beyond self, so any arguments from Lua are ignored.
			self.Refresh();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int JumpTo(IntPtr l)
	{
		try
		{
			// Count 2 is a position only. Count 3 adds a Single from slot 3, so t:JumpTo(5, 0.5)
			// gives count 3 and calls JumpTo(5, 0.5f).
			int count = LuaDLL.lua_gettop(l);
			if(count == 2)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				self.JumpTo(a1);
				pushValue(l,true);
				return 1;
			}
			else if(count == 3)
			{
				 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
				System.Int32 a1;
				checkType(l,2,out a1);
				System.Single a2;
				checkType(l,3,out a2);
				self.JumpTo(a1,a2);
				pushValue(l,true);
				return 1;
			}
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsSelected(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			// IsSelected, IsDisabled and IsDimmed all follow this pattern: an Int32 position in
			// slot 2 and a Boolean returned as the second value.
			System.Boolean ret = self.IsSelected(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsDisabled(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Boolean ret = self.IsDisabled(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int IsDimmed(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			System.Boolean ret = self.IsDimmed(a1);
			pushValue(l,true);
			pushValue(l,ret);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnInitializePotentialDrag(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			UnityEngine.EventSystems.PointerEventData a1;
			// The three pointer handlers each forward a UnityEngine.EventSystems.PointerEventData
			// from slot 2, so Lua can call them directly with an event object.
			checkType<UnityEngine.EventSystems.PointerEventData>(l,2,out a1);
			self.OnInitializePotentialDrag(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnEndDrag(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			UnityEngine.EventSystems.PointerEventData a1;
			checkType<UnityEngine.EventSystems.PointerEventData>(l,2,out a1);
			self.OnEndDrag(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int OnPointerClick(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			UnityEngine.EventSystems.PointerEventData a1;
			checkType<UnityEngine.EventSystems.PointerEventData>(l,2,out a1);
			self.OnPointerClick(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onCellInit(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnCellEvent v;
			// checkDelegate converts slot 2 into a delegate and returns an operation code. Code 0
			// replaces the whole handler, code 1 appends with +=, and code 2 removes with -=. Any
			// other code leaves the field as it was and still returns true.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onCellInit = v;
			else if(op==1) self.onCellInit += v;
			else if(op==2) self.onCellInit -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onCellShown(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnCellEvent v;
			// Same three-way replace, add or remove on onCellShown, keyed by the op value from
			// checkDelegate.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onCellShown = v;
			else if(op==1) self.onCellShown += v;
			else if(op==2) self.onCellShown -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onCellStateChanged(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnCellEvent v;
			// onCellStateChanged shares the OnCellEvent delegate type with onCellInit and
			// onCellShown.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onCellStateChanged = v;
			else if(op==1) self.onCellStateChanged += v;
			else if(op==2) self.onCellStateChanged -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onCellClick(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnCellTouchEvent v;
			// The touch events onCellClick, onCellPress and onCellLongPress use the
			// OnCellTouchEvent delegate type instead of OnCellEvent.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onCellClick = v;
			else if(op==1) self.onCellClick += v;
			else if(op==2) self.onCellClick -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onCellPress(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnCellTouchEvent v;
			// Same op handling as onCellClick, applied to onCellPress.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onCellPress = v;
			else if(op==1) self.onCellPress += v;
			else if(op==2) self.onCellPress -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onCellLongPress(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnCellTouchEvent v;
			// Same op handling as onCellClick, applied to onCellLongPress.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onCellLongPress = v;
			else if(op==1) self.onCellLongPress += v;
			else if(op==2) self.onCellLongPress -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onSelected(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnDataEvent v;
			// onSelected and onDeselected take the OnDataEvent delegate type.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onSelected = v;
			else if(op==1) self.onSelected += v;
			else if(op==2) self.onSelected -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onDeselected(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnDataEvent v;
			// An op of 2 removes only the given Lua function from onDeselected and leaves the
			// other handlers in place.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onDeselected = v;
			else if(op==1) self.onDeselected += v;
			else if(op==2) self.onDeselected -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onSelectionChanged(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnSelectionChanged v;
			// onSelectionChanged has its own delegate type, OnSelectionChanged, but the same op
			// handling.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onSelectionChanged = v;
			else if(op==1) self.onSelectionChanged += v;
			else if(op==2) self.onSelectionChanged -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_onSnapCompleted(IntPtr l)
	{
		try
		{
			 Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			Spark.UITableView.OnSnapCompleted v;
			// onSnapCompleted has its own delegate type, OnSnapCompleted. The op code decides
			// between replace, add and remove, as in the other event setters.
			int op = LuaDelegation.checkDelegate(l,2,out v);
			if(op==0) self.onSnapCompleted = v;
			else if(op==1) self.onSnapCompleted += v;
			else if(op==2) self.onSnapCompleted -= v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_cancelable(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// The current cancelable flag is returned as the second value.
			pushValue(l,self.cancelable);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_cancelable(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			bool v;
			// The Boolean in slot 2 is stored directly into cancelable.
			checkType(l,2,out v);
			self.cancelable = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_maxSelection(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// The current maxSelection value is returned after the true flag.
			pushValue(l,self.maxSelection);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int set_maxSelection(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			int v;
			// Any Int32 from slot 2 is stored as is. This binding does no range check.
			checkType(l,2,out v);
			self.maxSelection = v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_dataCount(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// dataCount has a getter only; reg gives it a null setter, so Lua cannot assign it.
			pushValue(l,self.dataCount);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_selectedCount(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// selectedCount is read-only on the Lua side, like the other selection getters below.
			pushValue(l,self.selectedCount);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_selectedItem(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// selectedItem is pushed whatever its type, using pushValue's general object path.
			pushValue(l,self.selectedItem);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_selectedItems(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// selectedItems is handed to pushValue as a single value, so its conversion to Lua
			// depends on pushValue.
			pushValue(l,self.selectedItems);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_selectedIndex(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// selectedIndex is read-only from Lua; to change it, call SetSelect or SetSelectAt.
			pushValue(l,self.selectedIndex);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static public int get_selectedIndices(IntPtr l)
	{
		try
		{
			Spark.UITableView self = (Spark.UITableView)checkSelf(l);
			pushValue(l,true);
			// selectedIndices is pushed as one value after true.
			pushValue(l,self.selectedIndices);
			return 2;
		}
		catch(Exception e)
		{
			return error(l,e);
		}
	}
	static public void reg(IntPtr l)
	{
		// The type table for "Spark.UITableView" is opened first so that every addMember call
		// below adds to it.
		getTypeTable(l,"Spark.UITableView");
		// Methods are registered under their C# function names, so each Lua name matches the table
		// view member it calls.
		addMember(l,AddData);
		addMember(l,AddDataAt);
		addMember(l,SetData);
		addMember(l,SetDataAt);
		addMember(l,RemoveData);
		addMember(l,RemoveDataAt);
		addMember(l,GetData);
		addMember(l,GetDataAt);
		addMember(l,SetDisable);
		addMember(l,SetDisableAt);
		addMember(l,SetSelect);
		addMember(l,SetSelectAt);
		addMember(l,GetDataIndex);
		addMember(l,GetCell);
		addMember(l,GetCellAt);
		addMember(l,Clear);
		addMember(l,Refresh);
		addMember(l,JumpTo);
		addMember(l,IsSelected);
		addMember(l,IsDisabled);
		addMember(l,IsDimmed);
		addMember(l,OnInitializePotentialDrag);
		addMember(l,OnEndDrag);
		addMember(l,OnPointerClick);
		// Event members get a null getter, so Lua can assign to them but cannot read them back.
		// The setter's op code decides whether to replace, add or remove.
		addMember(l,"onCellInit",null,set_onCellInit,true);
		addMember(l,"onCellShown",null,set_onCellShown,true);
		addMember(l,"onCellStateChanged",null,set_onCellStateChanged,true);
		addMember(l,"onCellClick",null,set_onCellClick,true);
		addMember(l,"onCellPress",null,set_onCellPress,true);
		addMember(l,"onCellLongPress",null,set_onCellLongPress,true);
		addMember(l,"onSelected",null,set_onSelected,true);
		addMember(l,"onDeselected",null,set_onDeselected,true);
		addMember(l,"onSelectionChanged",null,set_onSelectionChanged,true);
		addMember(l,"onSnapCompleted",null,set_onSnapCompleted,true);
		// cancelable and maxSelection are the only properties here with both a getter and a
		// setter.
		addMember(l,"cancelable",get_cancelable,set_cancelable,true);
		addMember(l,"maxSelection",get_maxSelection,set_maxSelection,true);
		// These six members have a null setter, so they are read-only from Lua.
		addMember(l,"dataCount",get_dataCount,null,true);
		addMember(l,"selectedCount",get_selectedCount,null,true);
		addMember(l,"selectedItem",get_selectedItem,null,true);
		addMember(l,"selectedItems",get_selectedItems,null,true);
		addMember(l,"selectedIndex",get_selectedIndex,null,true);
		addMember(l,"selectedIndices",get_selectedIndices,null,true);
		// This step comes last. It attaches the constructor and names Spark.UIScroller as the base
		// type of the finished table.
		createTypeMetatable(l,constructor, typeof(Spark.UITableView),typeof(Spark.UIScroller));
	}
}
