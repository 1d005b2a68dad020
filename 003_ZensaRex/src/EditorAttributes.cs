using System;
using UnityEngine;

/// <summary>
/// Shows a float in the editor as a percentage, 0.1 as 10%; the optional range is in percent.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class PercentageAttribute : PropertyAttribute
{
	public float Min { get; private set; }
	public float Max { get; private set; }

	public PercentageAttribute() : this(0, 100)
	{
	}

	public PercentageAttribute(float zMin, float zMax)
	{
		Min = zMin;
		Max = zMax;
	}
}

/// <summary>
/// Labels an array's elements in the editor with the names of an enum, one element per value.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumArrayAttribute : PropertyAttribute
{
	public Type EnumType { get; private set; }
	public bool ExcludeFirst { get; private set; }

	public EnumArrayAttribute(Type zEnumType, bool zExcludeFirst = false)
	{
		EnumType = zEnumType;
		ExcludeFirst = zExcludeFirst;
	}
}
