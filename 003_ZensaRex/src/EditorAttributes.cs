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

/// <summary>
/// Edits an object field's contents in place in the editor, or makes a new one of the type.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class InlineObjectAttribute : PropertyAttribute
{
	public bool AllowCreate { get; private set; }
	public Type ObjectType { get; private set; }

	public InlineObjectAttribute(bool zAllowCreate, Type zObjectType)
	{
		AllowCreate = zAllowCreate;
		ObjectType = zObjectType;
	}
}

/// <summary>
/// Picks a string field's value in the editor from the assets of a type in a Resources folder.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ResourceAttribute : PropertyAttribute
{
	public string Path { get; private set; }
	public string ResourcesPath { get; private set; }
	public Type ResourceType { get; private set; }

	public ResourceAttribute(string zPath, string zResourcesPath, Type zResourceType)
	{
		Path = zPath;
		ResourcesPath = zResourcesPath;
		ResourceType = zResourceType;
	}
}

/// <summary>
/// Picks a string field's value in the editor from the assets anywhere below a folder.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class RecursiveResourceAttribute : PropertyAttribute
{
	public string Path { get; private set; }
	public bool StripExtension { get; private set; }

	public RecursiveResourceAttribute(string zPath, bool zStripExtension)
	{
		Path = zPath;
		StripExtension = zStripExtension;
	}
}
