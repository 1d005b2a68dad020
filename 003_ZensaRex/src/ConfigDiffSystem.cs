using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Holds the config differences, keyed by asset name and then by field name, and writes them into
/// the config objects: those loaded when the differences arrive, and those loaded later.
/// </summary>
public class ConfigDiffSystem
{
	static ConfigDiffSystem _instance;
	public static ConfigDiffSystem Instance
	{
		get { return _instance ?? (_instance = new ConfigDiffSystem()); }
	}

	Dictionary<string, object> _differences = new Dictionary<string, object>();
	readonly List<ScriptableObject> _configObjects = new List<ScriptableObject>();

	public void SetDifferencesDictionary(Dictionary<string, object> zDifferences)
	{
		_differences = zDifferences ?? new Dictionary<string, object>();
		foreach (ScriptableObject configObject in _configObjects)
		{
			Apply(configObject);
		}
	}

	public void Register(ScriptableObject zConfigObject)
	{
		_configObjects.Add(zConfigObject);
		Apply(zConfigObject);
	}

	public void Unregister(ScriptableObject zConfigObject)
	{
		_configObjects.Remove(zConfigObject);
	}

	void Apply(ScriptableObject zConfigObject)
	{
		object fields;
		if (_differences.TryGetValue(zConfigObject.name, out fields))
		{
			ApplyFields(zConfigObject, fields as Dictionary<string, object>);
		}
	}

	/// <summary>
	/// A nested dictionary changes the fields of the object already in that field; any other value
	/// replaces the field's value.
	/// </summary>
	static void ApplyFields(object zTarget, Dictionary<string, object> zFields)
	{
		if (zFields == null)
		{
			return;
		}

		foreach (KeyValuePair<string, object> entry in zFields)
		{
			FieldInfo field = zTarget.GetType().GetField(entry.Key, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (field == null)
			{
				Debug.LogWarning("ConfigDiff: " + zTarget.GetType().Name + " has no field " + entry.Key);
				continue;
			}

			object current = field.GetValue(zTarget);
			Dictionary<string, object> inner = entry.Value as Dictionary<string, object>;
			if (inner != null && current != null && !field.FieldType.IsValueType)
			{
				ApplyFields(current, inner);
			}
			else
			{
				field.SetValue(zTarget, Convert(entry.Value, field.FieldType));
			}
		}
	}

	static object Convert(object zValue, Type zType)
	{
		StringBuilder json = new StringBuilder();
		new JsonWriter(json, new JsonWriterSettings()).Write(zValue);
		return new JsonReader(json.ToString(), new JsonReaderSettings()).Deserialize(zType);
	}
}
