/*
 * Caches Shader objects by name and hands them out, first remapping requested names to mobile or
 * cutout variants. Init looks up the preset names with Shader.Find and stores them, and Add can
 * register more. Find and CreateMaterial read that shared dictionary, while GetOpenGLVersion
 * caches its parsed result in a static field.
 */
using UnityEngine;
using System.Collections.Generic;
using com.meldelor.utility;
using tg.common;

namespace resource
{
	public static class ShaderManager
	{
		static string _opengl_ver;

		//需要加载的shader
		static readonly string[] sdr_names = new string[] {	
			//mobile
			"Mobile/Particles/Alpha Blended",
			"Legacy Shaders/Diffuse",
			"Legacy Shaders/Transparent/Diffuse",
			"Unlit/Color",
		};

		static Dictionary<string,Shader> sdr_map = new Dictionary<string, Shader>();

		public static void Init(){
			foreach( string name in sdr_names ){
				var sdr = Shader.Find(name);
				if(sdr == null){
					Log.LogError("ShaderManage.Init, lost shader:{0}",name);
				}else{
					// A missing shader is only logged, so a later Find for that name returns null.
					sdr_map.Add( name, sdr );
				}
			}
		}

		public static void Add( Shader sdr ){
			// The indexer overwrites an existing entry with the same name instead of throwing.
			sdr_map[sdr.name] = sdr;
		}

		public static Shader Find( string name, bool change_name=true){
			// Passing change_name as false skips ChangeName, so the key is looked up exactly as
			// given.
			if( change_name){
				name = ChangeName(name);
			}
			Shader sdr;
			if( sdr_map.TryGetValue( name, out sdr ) ){
				return sdr;
			}
			Log.LogError("Lost shader name:{0}",name);
			return null;
		}

		public static Material CreateMaterial( string sdr_name ){
			Shader sdr = Find( sdr_name );
			return new Material(sdr){ hideFlags = HideFlags.HideInHierarchy | HideFlags.NotEditable | HideFlags.DontSave | HideFlags.DontSaveInEditor };
		}

		public static bool CanUseCutout{
			get {
				//adreno205(i9100g)效果不对
				if(SystemInfo.graphicsDeviceName.Equals("adreno 205")){
					return false;
				}
				return true;
			}
		}

		public static string GetOpenGLVersion(){
			if( _opengl_ver == null ){
				string descr = SystemInfo.graphicsDeviceVersion;
				const string prefix = "OpenGL ES ";
				int index = descr.IndexOf(prefix);
				if( index >= 0 ){
					// Takes the three characters after the prefix, so "OpenGL ES 2.0 build" gives
					// "2.0".
					_opengl_ver = descr.Substring(index+prefix.Length,3);//OpenGL ES加空格
				}else{
					// Without the prefix, the result is "0.0 " followed by the whole description.
					_opengl_ver = "0.0 " + descr;
				}
			}
			return _opengl_ver;
		}

		public static bool IsPropertyBlockModifyMaterial( Shader sdr ){
			string sdr_name = sdr.name;
			return sdr_name == "Transparent/ZTest (Double Side)" || sdr_name == "Transparent/Cutout/VertexLit";
		}

		static string ChangeName(string name){
			if( name == "Diffuse" ){
				name = "Mobile/Diffuse";
			}else if( name.StartsWith("Particles") ){
				if( name == "Particles/Additive (Soft)" ){
					name = "Mobile/Particles/Additive";
				}
				else if( name == "Particles/Alpha Blended"){
					name = "Mobile/Particles/Alpha Blended";
				}
			}else if( name.StartsWith("Transparent") ){
				if( name == "Transparent/Cutout/VertexLit" || name == "Transparent/Cutout/Diffuse" ||
				   name == "Transparent/Cutout/Diffuse (Double Side)" ||
				   name == "Transparent/ZTest (Double Side)"){
					// When cutout is unavailable, all four names fall back to "Transparent/ZTest
					// (Double Side)".
					if( CanUseCutout ){
						if( name.Contains("(Double Side)") ){
							name = "Transparent/Cutout/Diffuse (Double Side)";
						}else{
							name = "Transparent/Cutout/Diffuse";
						}
					}else{
						name = "Transparent/ZTest (Double Side)";
					}
				}
			}else if(name == "Mobile/Unlit (Supports Lightmap)"){
				// Names matching none of these branches are returned unchanged.
				name = "Mobile/Diffuse";
			}
			return name;
		}

	}
}
