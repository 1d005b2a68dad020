/*
 * Converts Vector2 and Vector3 to and from JSON dictionaries for JsonFx. Writing widens either
 * kind to a Vector3 and adds z only for a Vector3. Reading narrows back to a Vector2 when that
 * type is asked for.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Writes Vector2 and Vector3 values as {"x":..,"y":..,"z":..} and reads them back.
/// </summary>
public class VectorConverter : JsonConverter
{
	public override bool CanConvert(Type zType)
	{
		return zType == typeof(Vector2) || zType == typeof(Vector3);
	}

	public override object WriteJson(Type zType, object zValue)
	{
		// A boxed Vector2 must be unboxed as a Vector2 before it is widened, because unboxing it
		// straight to a Vector3 would throw.
		Vector3 v = zValue is Vector2 ? (Vector3)(Vector2)zValue : (Vector3)zValue;
		Dictionary<string, object> json = new Dictionary<string, object> { { "x", v.x }, { "y", v.y } };
		if (zType == typeof(Vector3))
		{
			json["z"] = v.z;
		}
		return json;
	}

	public override object ReadJson(Type zType, object zValue)
	{
		// A value that is not a dictionary reads as the zero vector, and a missing or null key
		// reads as 0, so {"x":1} read as a Vector3 gives (1,0,0).
		Dictionary<string, object> json = zValue as Dictionary<string, object> ?? new Dictionary<string, object>();
		Vector3 v = new Vector3(Read(json, "x"), Read(json, "y"), Read(json, "z"));
		return zType == typeof(Vector2) ? (object)(Vector2)v : v;
	}

	static float Read(Dictionary<string, object> zJson, string zKey)
	{
		object value;
		return zJson.TryGetValue(zKey, out value) && value != null ? Convert.ToSingle(value) : 0f;
	}
}
