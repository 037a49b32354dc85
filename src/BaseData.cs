using System;
using System.Collections.Generic;
using System.Reflection;
using LitJson;

/// <summary>
/// Base of the game's data: reads server JSON into objects and tells bound callbacks when a
/// bound value changes.
/// </summary>
public class BaseData
{
    public delegate void UpdateCallback(object value);

    private readonly Dictionary<string, List<UpdateCallback>> bindings = new Dictionary<string, List<UpdateCallback>>();

    public GameManager Manager
    {
        get { return UnitySingleton<GameManager>.Instance; }
    }

    public CacheData Cache
    {
        get { return CacheData.Instance; }
    }

    /// <summary>
    /// Calls callBack with the member's value whenever it changes, and at once when now is set.
    /// </summary>
    public void bind(string key, UpdateCallback callBack, bool now = false)
    {
        List<UpdateCallback> list;
        if (!bindings.TryGetValue(key, out list))
        {
            list = new List<UpdateCallback>();
            bindings[key] = list;
        }
        list.Add(callBack);
        if (now)
        {
            callBack(getValue(key));
        }
    }

    public void unbind(string key, UpdateCallback callBack)
    {
        List<UpdateCallback> list;
        if (bindings.TryGetValue(key, out list))
        {
            list.Remove(callBack);
        }
    }

    protected void notify(string key, object value)
    {
        List<UpdateCallback> list;
        if (bindings.TryGetValue(key, out list))
        {
            foreach (UpdateCallback callBack in list.ToArray())
            {
                callBack(value);
            }
        }
    }

    private object getValue(string key)
    {
        PropertyInfo property = GetType().GetProperty(key);
        if (property != null)
        {
            return property.GetValue(this, null);
        }
        FieldInfo field = GetType().GetField(key);
        return field != null ? field.GetValue(this) : null;
    }

    public T json2info<T>(JsonData data)
    {
        return JsonMapper.ToObject<T>(data.ToJson());
    }

    /// <summary>
    /// Copies each member of the JSON object into the field or property of the same name.
    /// </summary>
    public static void fill(object target, JsonData data)
    {
        Type type = target.GetType();
        foreach (string key in data.Keys)
        {
            JsonData value = data[key];
            PropertyInfo property = type.GetProperty(key);
            FieldInfo field = type.GetField(key);
            Type memberType = property != null ? property.PropertyType : field != null ? field.FieldType : null;
            if (memberType == null || (property != null && !property.CanWrite))
            {
                continue;
            }
            object converted = convert(value, memberType);
            if (property != null)
            {
                property.SetValue(target, converted, null);
            }
            else
            {
                field.SetValue(target, converted);
            }
        }
    }

    private static object convert(JsonData value, Type type)
    {
        if (value == null)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }
        if (type == typeof(JsonData))
        {
            return value;
        }
        if (value.IsObject || value.IsArray)
        {
            return JsonMapper.ToObject(value.ToJson());
        }
        object raw = value.IsString ? (object)(string)value : value.IsBoolean ? (object)(bool)value
            : value.IsDouble ? (object)(double)value : value.IsLong ? (object)(long)value : (object)(int)value;
        if (type == typeof(bool) && !(raw is bool))
        {
            return Convert.ToInt64(raw) != 0;
        }
        return Convert.ChangeType(raw, type);
    }

    /// <summary>
    /// Reads the JSON array under key into a list; a missing key or a null gives an empty list.
    /// </summary>
    public List<T> json2list<T>(JsonData data, string key)
    {
        if (data != null && data.ContainsKey(key) && data[key] != null && data[key].IsArray)
        {
            return json2info<List<T>>(data[key]);
        }
        return new List<T>();
    }
}
