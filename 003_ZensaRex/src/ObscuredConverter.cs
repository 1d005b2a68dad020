using System;
using CodeStage.AntiCheat.ObscuredTypes;
using JsonFx.Json;

/// <summary>
/// Writes obscured numbers as the plain numbers they hold and reads them back.
/// </summary>
public class ObscuredConverter : JsonConverter
{
	public override bool CanConvert(Type zType)
	{
		return zType == typeof(ObscuredInt) || zType == typeof(ObscuredFloat);
	}

	public override object WriteJson(Type zType, object zValue)
	{
		return zValue is ObscuredInt ? (object)(int)(ObscuredInt)zValue : (float)(ObscuredFloat)zValue;
	}

	public override object ReadJson(Type zType, object zValue)
	{
		return zType == typeof(ObscuredInt) ? (object)(ObscuredInt)Convert.ToInt32(zValue) : (ObscuredFloat)Convert.ToSingle(zValue);
	}
}
