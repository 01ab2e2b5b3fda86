/*
 * Exposes a TMPro.TextMeshPro component to Lua scripts through SLua. Each static callback reads
 * its arguments from the Lua stack at pointer l, calls the matching method, getter or setter on
 * the component, and pushes the outcome back onto that stack. The component always sits in stack
 * slot 1 and is fetched with checkSelf, so real arguments start at slot 2. Each callback pushes
 * true before any result, so a successful call yields either true alone or true followed by one
 * value, and exceptions are handed to error. reg binds the callbacks to member names in the Lua
 * type table for TMPro.TextMeshPro, so none of them is reachable from Lua until reg has run.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Has no fields and keeps no state of its own. Every method is static and works only on the Lua
/// state pointer it is given, so one set of callbacks serves every TextMeshPro object that Lua code
/// touches.
/// </summary>
public class Lua_TMPro_TextMeshPro : LuaObject {
	/// <summary>
	/// MonoPInvokeCallback marks the method as a LuaCSFunction that native Lua code calls back
	/// into. Every callback in this class carries it, and a new callback added here should carry it
	/// the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetMask(IntPtr l) {
		try {
			// argc counts every value on the stack, including the component in slot 1. It is
			// therefore one more than the number of arguments the Lua caller wrote after the
			// colon.
			int argc = LuaDLL.lua_gettop(l);
			// Overloads are picked by count alone; the types in the slots are not examined first.
			// For example, obj:SetMask(kind, rect) leaves three values (component, enum, Vector4)
			// and lands here. A wrong type in a slot fails inside the check call rather than
			// steering to another branch.
			if(argc==3){
				TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
				TMPro.MaskingTypes a1;
				// The mask type arrives from Lua as a plain value in slot 2, and checkEnum turns
				// it into MaskingTypes. Any exception raised while reading the slots ends in the
				// catch block at the bottom.
				checkEnum(l,2,out a1);
				UnityEngine.Vector4 a2;
				checkType(l,3,out a2);
				self.SetMask(a1,a2);
				// SetMask returns nothing, so the single true is the whole reply. The returned 1
				// is the count of values left on the stack for Lua.
				pushValue(l,true);
				return 1;
			}
			else if(argc==5){
				TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
				TMPro.MaskingTypes a1;
				checkEnum(l,2,out a1);
				UnityEngine.Vector4 a2;
				checkType(l,3,out a2);
				System.Single a3;
				checkType(l,4,out a3);
				System.Single a4;
				checkType(l,5,out a4);
				self.SetMask(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			 
			// Reached for any count other than 3 or 5. For example, obj:SetMask() gives argc 1.
			// Instead of throwing, the method returns two values, false and a message string, so
			// the Lua caller sees the failure in its first return value.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			// Catches anything thrown by checkSelf, by the argument reads or by the component call
			// itself. The value error returns is passed straight back as the count of results for
			// Lua.
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateMeshPadding(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			self.UpdateMeshPadding();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ForceMeshUpdate(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			self.ForceMeshUpdate();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int UpdateFontAsset(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			self.UpdateFontAsset();
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetTextInfo(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			// Only the string taken from slot 2 is passed in; the component's own text property is
			// not read by this callback.
			TMPro.TMP_TextInfo o=self.GetTextInfo(a1);
			pushValue(l,true);
			pushValue(l,o);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetText(IntPtr l) {
		try {
			// As in SetMask, the overload is chosen from argc alone. Three, four or five stack
			// values give one, two or three floats after the string.
			int argc = LuaDLL.lua_gettop(l);
			// Three values: the component, a string in slot 2 and one float in slot 3. For
			// example, obj:SetText("Score {0}", 5) arrives as argc 3 and calls SetText(string,
			// float).
			if(argc==3){
				TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Single a2;
				checkType(l,3,out a2);
				self.SetText(a1,a2);
				pushValue(l,true);
				return 1;
			}
			else if(argc==4){
				TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Single a2;
				checkType(l,3,out a2);
				System.Single a3;
				checkType(l,4,out a3);
				self.SetText(a1,a2,a3);
				pushValue(l,true);
				return 1;
			}
			else if(argc==5){
				TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
				System.String a1;
				checkType(l,2,out a1);
				System.Single a2;
				checkType(l,3,out a2);
				System.Single a3;
				checkType(l,4,out a3);
				System.Single a4;
				checkType(l,5,out a4);
				self.SetText(a1,a2,a3,a4);
				pushValue(l,true);
				return 1;
			}
			 
			// Any other count ends here, including a bare string with no float (argc 2) or more
			// than three floats. Either case yields false and the message rather than an
			// exception.
			pushValue(l,false);
			LuaDLL.lua_pushstring(l,"No matched override function to call");
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int SetCharArray(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Char[] a1;
			checkArray(l,2,out a1);
			self.SetCharArray(a1);
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_text(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.text);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_text(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.String v;
			checkType(l,2,out v);
			self.text=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_font(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.font);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_font(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			// The value in slot 2 must convert to TMPro.TextMeshProFont, the type of this
			// component's font property.
			TMPro.TextMeshProFont v;
			checkType(l,2,out v);
			self.font=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fontMaterial(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// Returns whatever the fontMaterial getter yields. This callback adds nothing beyond
			// the success flag in front of it.
			pushValue(l,self.fontMaterial);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fontMaterial(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			UnityEngine.Material v;
			checkType(l,2,out v);
			self.fontMaterial=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fontSharedMaterial(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// fontSharedMaterial is read and written through its own pair of callbacks, separate
			// from fontMaterial above.
			pushValue(l,self.fontSharedMaterial);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fontSharedMaterial(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			UnityEngine.Material v;
			checkType(l,2,out v);
			self.fontSharedMaterial=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isOverlay(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// Boolean properties such as isOverlay reach Lua as booleans through pushValue and
			// come back through checkType into System.Boolean.
			pushValue(l,self.isOverlay);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isOverlay(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.isOverlay=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_color(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.color);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_color(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			UnityEngine.Color v;
			// Color is read with checkType. Compare faceColor and outlineColor below, whose
			// Color32 values go through checkValueType instead.
			checkType(l,2,out v);
			self.color=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_colorGradient(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.colorGradient);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_colorGradient(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.VertexGradient v;
			// VertexGradient is read with checkValueType rather than checkType, the same helper
			// used for the Color32 setters below.
			checkValueType(l,2,out v);
			self.colorGradient=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enableVertexGradient(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enableVertexGradient);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enableVertexGradient(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.enableVertexGradient=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_faceColor(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.faceColor);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_faceColor(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			UnityEngine.Color32 v;
			// Color32 is read with checkValueType, unlike the UnityEngine.Color read in set_color
			// above.
			checkValueType(l,2,out v);
			self.faceColor=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_outlineColor(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.outlineColor);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_outlineColor(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			UnityEngine.Color32 v;
			checkValueType(l,2,out v);
			self.outlineColor=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_outlineWidth(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// outlineWidth is a float both ways: pushValue on read, and checkType into
			// System.Single on write.
			pushValue(l,self.outlineWidth);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_outlineWidth(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.outlineWidth=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fontSize(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fontSize);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fontSize(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.fontSize=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fontScale(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fontScale);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fontStyle(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// Enum properties are pushed as their integer value through pushEnum. Lua code
			// therefore sees a number for fontStyle, and set_fontStyle turns a number back into
			// FontStyles with checkEnum.
			pushEnum(l,(int)self.fontStyle);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fontStyle(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.FontStyles v;
			// The reverse of the pushEnum cast in get_fontStyle: the slot 2 value is converted to
			// FontStyles before it is assigned.
			checkEnum(l,2,out v);
			self.fontStyle=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_characterSpacing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.characterSpacing);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_characterSpacing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.characterSpacing=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_richText(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.richText);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_richText(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.richText=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_OverflowMode(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// Like fontStyle, OverflowMode crosses to Lua as an integer via pushEnum.
			pushEnum(l,(int)self.OverflowMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_OverflowMode(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.TextOverflowModes v;
			checkEnum(l,2,out v);
			self.OverflowMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_bounds(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.bounds);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_lineSpacing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// lineSpacing and paragraphSpacing below are both plain floats, read with checkType
			// and pushed with pushValue.
			pushValue(l,self.lineSpacing);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_lineSpacing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.lineSpacing=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_paragraphSpacing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.paragraphSpacing);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_paragraphSpacing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.paragraphSpacing=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_alignment(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// alignment crosses as an integer through pushEnum and is read back by set_alignment
			// into TextAlignmentOptions.
			pushEnum(l,(int)self.alignment);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_alignment(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.TextAlignmentOptions v;
			checkEnum(l,2,out v);
			self.alignment=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enableKerning(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enableKerning);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enableKerning(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.enableKerning=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_anchorDampening(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.anchorDampening);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_anchorDampening(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.anchorDampening=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_overrideColorTags(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.overrideColorTags);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_overrideColorTags(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.overrideColorTags=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_extraPadding(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.extraPadding);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_extraPadding(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.extraPadding=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enableWordWrapping(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enableWordWrapping);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enableWordWrapping(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.enableWordWrapping=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_horizontalMapping(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// horizontalMapping and verticalMapping share the enum type TextureMappingOptions, and
			// both go through pushEnum and checkEnum.
			pushEnum(l,(int)self.horizontalMapping);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_horizontalMapping(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.TextureMappingOptions v;
			checkEnum(l,2,out v);
			self.horizontalMapping=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_verticalMapping(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushEnum(l,(int)self.verticalMapping);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_verticalMapping(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.TextureMappingOptions v;
			checkEnum(l,2,out v);
			self.verticalMapping=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ignoreVisibility(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.ignoreVisibility);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ignoreVisibility(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.ignoreVisibility=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_isOrthographic(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.isOrthographic);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_isOrthographic(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.isOrthographic=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enableCulling(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enableCulling);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enableCulling(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.enableCulling=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sortingLayerID(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sortingLayerID);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sortingLayerID(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Int32 v;
			// sortingLayerID is taken as a System.Int32, so the Lua number in slot 2 is read as an
			// integer.
			checkType(l,2,out v);
			self.sortingLayerID=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_sortingOrder(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.sortingOrder);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_sortingOrder(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Int32 v;
			// sortingOrder is also read as System.Int32 from slot 2 before it is assigned.
			checkType(l,2,out v);
			self.sortingOrder=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_hasChanged(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.hasChanged);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_hasChanged(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			// hasChanged can be set from Lua as well as read; the value passed in is assigned
			// directly to the component.
			self.hasChanged=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_renderMode(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// renderMode is pushed as the integer value of its TextRenderFlags enum.
			pushEnum(l,(int)self.renderMode);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_renderMode(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.TextRenderFlags v;
			checkEnum(l,2,out v);
			self.renderMode=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_textContainer(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// textContainer has no setter registered, so Lua gets only this reading callback for
			// it.
			pushValue(l,self.textContainer);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maxVisibleCharacters(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.maxVisibleCharacters);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maxVisibleCharacters(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Int32 v;
			// maxVisibleCharacters, maxVisibleLines and pageToDisplay below are all read as
			// System.Int32 from slot 2.
			checkType(l,2,out v);
			self.maxVisibleCharacters=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maxVisibleLines(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.maxVisibleLines);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maxVisibleLines(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.maxVisibleLines=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_pageToDisplay(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.pageToDisplay);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_pageToDisplay(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Int32 v;
			checkType(l,2,out v);
			self.pageToDisplay=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_preferredWidth(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// preferredWidth is exposed only for reading; reg passes null as its setter.
			pushValue(l,self.preferredWidth);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_spacePositions(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// spacePositions is pushed as a single value through pushValue, and no setter is
			// registered for it.
			pushValue(l,self.spacePositions);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_enableAutoSizing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.enableAutoSizing);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_enableAutoSizing(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Boolean v;
			checkType(l,2,out v);
			self.enableAutoSizing=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fontSizeMin(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// fontSizeMin and fontSizeMax are floats set from Lua independently. Nothing in these
			// callbacks checks that the minimum stays below the maximum.
			pushValue(l,self.fontSizeMin);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fontSizeMin(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.fontSizeMin=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_fontSizeMax(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			pushValue(l,self.fontSizeMax);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_fontSizeMax(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			System.Single v;
			checkType(l,2,out v);
			self.fontSizeMax=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maskType(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// maskType uses MaskingTypes, the same enum that SetMask reads from slot 2.
			pushEnum(l,(int)self.maskType);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maskType(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			TMPro.MaskingTypes v;
			checkEnum(l,2,out v);
			self.maskType=v;
			pushValue(l,true);
			return 1;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_textInfo(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// The textInfo property getter takes no argument. This differs from the GetTextInfo
			// method, which is called with a string from slot 2.
			pushValue(l,self.textInfo);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_mesh(IntPtr l) {
		try {
			TMPro.TextMeshPro self=(TMPro.TextMeshPro)checkSelf(l);
			pushValue(l,true);
			// mesh is read-only from Lua; the last getter registered in reg.
			pushValue(l,self.mesh);
			return 2;
		}
		catch(Exception e) {
			return error(l,e);
		}
	}
	/// <summary>
	/// Registers every callback above under the TMPro.TextMeshPro type table. The addMember calls
	/// sit between getTypeTable and createTypeMetatable, so they fill the table that getTypeTable
	/// opened before createTypeMetatable finishes it. A new member added here must stay in that
	/// window.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"TMPro.TextMeshPro");
		// Plain methods are registered by delegate alone. Property entries below pass a Lua name,
		// a getter and a setter.
		addMember(l,SetMask);
		addMember(l,UpdateMeshPadding);
		addMember(l,ForceMeshUpdate);
		addMember(l,UpdateFontAsset);
		addMember(l,GetTextInfo);
		addMember(l,SetText);
		addMember(l,SetCharArray);
		// Each property entry pairs a name with its getter and setter callbacks. text, for
		// example, routes reads to get_text and writes to set_text.
		addMember(l,"text",get_text,set_text,true);
		addMember(l,"font",get_font,set_font,true);
		addMember(l,"fontMaterial",get_fontMaterial,set_fontMaterial,true);
		addMember(l,"fontSharedMaterial",get_fontSharedMaterial,set_fontSharedMaterial,true);
		addMember(l,"isOverlay",get_isOverlay,set_isOverlay,true);
		addMember(l,"color",get_color,set_color,true);
		addMember(l,"colorGradient",get_colorGradient,set_colorGradient,true);
		addMember(l,"enableVertexGradient",get_enableVertexGradient,set_enableVertexGradient,true);
		addMember(l,"faceColor",get_faceColor,set_faceColor,true);
		addMember(l,"outlineColor",get_outlineColor,set_outlineColor,true);
		addMember(l,"outlineWidth",get_outlineWidth,set_outlineWidth,true);
		addMember(l,"fontSize",get_fontSize,set_fontSize,true);
		// A null in the setter position registers the property with no setter callback. The same
		// holds for bounds, textContainer, preferredWidth, spacePositions, textInfo and mesh.
		addMember(l,"fontScale",get_fontScale,null,true);
		addMember(l,"fontStyle",get_fontStyle,set_fontStyle,true);
		addMember(l,"characterSpacing",get_characterSpacing,set_characterSpacing,true);
		addMember(l,"richText",get_richText,set_richText,true);
		addMember(l,"OverflowMode",get_OverflowMode,set_OverflowMode,true);
		addMember(l,"bounds",get_bounds,null,true);
		addMember(l,"lineSpacing",get_lineSpacing,set_lineSpacing,true);
		addMember(l,"paragraphSpacing",get_paragraphSpacing,set_paragraphSpacing,true);
		addMember(l,"alignment",get_alignment,set_alignment,true);
		addMember(l,"enableKerning",get_enableKerning,set_enableKerning,true);
		addMember(l,"anchorDampening",get_anchorDampening,set_anchorDampening,true);
		addMember(l,"overrideColorTags",get_overrideColorTags,set_overrideColorTags,true);
		addMember(l,"extraPadding",get_extraPadding,set_extraPadding,true);
		addMember(l,"enableWordWrapping",get_enableWordWrapping,set_enableWordWrapping,true);
		addMember(l,"horizontalMapping",get_horizontalMapping,set_horizontalMapping,true);
		addMember(l,"verticalMapping",get_verticalMapping,set_verticalMapping,true);
		addMember(l,"ignoreVisibility",get_ignoreVisibility,set_ignoreVisibility,true);
		addMember(l,"isOrthographic",get_isOrthographic,set_isOrthographic,true);
		addMember(l,"enableCulling",get_enableCulling,set_enableCulling,true);
		addMember(l,"sortingLayerID",get_sortingLayerID,set_sortingLayerID,true);
		addMember(l,"sortingOrder",get_sortingOrder,set_sortingOrder,true);
		addMember(l,"hasChanged",get_hasChanged,set_hasChanged,true);
		addMember(l,"renderMode",get_renderMode,set_renderMode,true);
		addMember(l,"textContainer",get_textContainer,null,true);
		addMember(l,"maxVisibleCharacters",get_maxVisibleCharacters,set_maxVisibleCharacters,true);
		addMember(l,"maxVisibleLines",get_maxVisibleLines,set_maxVisibleLines,true);
		addMember(l,"pageToDisplay",get_pageToDisplay,set_pageToDisplay,true);
		addMember(l,"preferredWidth",get_preferredWidth,null,true);
		addMember(l,"spacePositions",get_spacePositions,null,true);
		addMember(l,"enableAutoSizing",get_enableAutoSizing,set_enableAutoSizing,true);
		addMember(l,"fontSizeMin",get_fontSizeMin,set_fontSizeMin,true);
		addMember(l,"fontSizeMax",get_fontSizeMax,set_fontSizeMax,true);
		addMember(l,"maskType",get_maskType,set_maskType,true);
		addMember(l,"textInfo",get_textInfo,null,true);
		addMember(l,"mesh",get_mesh,null,true);
		// Completes the type's metatable, with UnityEngine.MonoBehaviour passed as the base type
		// and null in the constructor position.
		createTypeMetatable(l,null, typeof(TMPro.TextMeshPro),typeof(UnityEngine.MonoBehaviour));
	}
}
