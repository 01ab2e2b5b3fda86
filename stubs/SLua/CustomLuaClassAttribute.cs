// Stand-in for SLua.CustomLuaClassAttribute (SLua library): marks a class for SLua's binding generator.
using System;

namespace SLua
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Interface)]
	public class CustomLuaClassAttribute : Attribute
	{
	}
}
