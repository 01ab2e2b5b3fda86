/*
 * Reads and writes a named public field or property through one wrapper, and copies primitive and
 * string public members from one object to another by reflection.
 */
using System;
using System.Reflection;

public class FieldInfoEx
{
    private MemberInfo _info;
    private FieldInfo _fi;
    private PropertyInfo _pi;
    public FieldInfoEx(MemberInfo info)
    {
        _info = info;
        _fi = info as FieldInfo;
        _pi = info as PropertyInfo;
    }

    public string Name
    {
        get
        {
            return _info.Name;
        }
    }

    public Type FieldType
    {
        get
        {
            // Assumes a field or property; GetFieldEx only ever wraps one of those.
            return _fi != null ? _fi.FieldType : _pi.PropertyType;
        }
    }

    public void SetValue(object obj, object value)
    {
        if (_fi != null)
        {
            _fi.SetValue(obj, value);
        }
        else if (_pi != null)
        {
            _pi.SetValue(obj, value, null);
        }
    }

    public object GetValue(object obj)
    {
        if (_fi != null)
        {
            return _fi.GetValue(obj);
        }
        else if (_pi != null)
        {
            return _pi.GetValue(obj, null);
        }
        // Returns null when the member is neither a field nor a property.
        return null;
    }
}

public static class TypeUtils
{
    public static FieldInfoEx GetFieldEx(this Type type, string name)
    {
        // Fields are tried before properties, so a field wins if both share the name; returns null
        // when neither exists.
        MemberInfo info = type.GetField(name);
        if (info == null)
        {
            info = type.GetProperty(name);
        }
        if (info == null)
        {
            return null;
        }
        return new FieldInfoEx(info);
    }

    ///数值拷贝
    public static void SimpleCopy(object src, object dst)
    {
        // Members come from src's type, so dst must be that type or derived from it. Enums,
        // structs and references other than string are not copied.
        foreach (var field in src.GetType().GetFields())
        {
            var type = field.FieldType;
            if (type.IsPrimitive || type == typeof(string))
            {
                var v = field.GetValue(src);
                field.SetValue(dst, v);
            }
        }
        foreach (var info in src.GetType().GetProperties())
        {
            if (!info.CanWrite) continue;
            var type = info.PropertyType;
            if (type.IsPrimitive || type == typeof(string))
            {
                var v = info.GetValue(src, null);
                info.SetValue(dst, v, null);
            }
        }
    }
}
