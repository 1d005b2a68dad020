/*
 * Attribute for methods that records a Type, given once in the constructor and read-only
 * afterwards.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class AutocompleteAttribute : System.Attribute
{
    public AutocompleteAttribute(Type type)
    {
        this.Type = type;
    }

    public Type Type { get; private set; }
}
