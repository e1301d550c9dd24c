using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Reads a server response. Each getter gives its default when the key is missing or holds another
/// kind of value; numbers are taken in any numeric type.
/// </summary>
public class ResponseHelper
{
	IDictionary<string, object> m_response;

	public ResponseHelper(IDictionary<string, object> response)
	{
		m_response = response;
	}

	public bool ContainsKey(string key)
	{
		return m_response.ContainsKey(key);
	}

	object Value(string key)
	{
		object value;
		m_response.TryGetValue(key, out value);
		return value;
	}

	bool IsNumber(object value)
	{
		TypeCode type = Convert.GetTypeCode(value);
		return type >= TypeCode.SByte && type <= TypeCode.Decimal;
	}

	public int GetInt(string key, int defaultValue)
	{
		object value = Value(key);
		return IsNumber(value) ? Convert.ToInt32(value) : defaultValue;
	}

	public float GetFloat(string key, float defaultValue)
	{
		object value = Value(key);
		return IsNumber(value) ? Convert.ToSingle(value) : defaultValue;
	}

	public bool GetBool(string key, bool defaultValue)
	{
		object value = Value(key);
		return value is bool ? (bool)value : defaultValue;
	}

	public string GetString(string key, string defaultValue)
	{
		return Value(key) as string ?? defaultValue;
	}

	/// <summary>
	/// An empty list by default.
	/// </summary>
	public List<T> GetList<T>(string key, List<T> defaultValue = null)
	{
		IEnumerable value = Value(key) as IEnumerable;
		return value != null ? value.Cast<T>().ToList() : defaultValue ?? new List<T>();
	}
}
