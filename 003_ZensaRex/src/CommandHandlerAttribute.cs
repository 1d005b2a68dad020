using System;

/// <summary>
/// Tags a field or method as a command; Name and Description are optional named arguments.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
public class CommandHandlerAttribute : System.Attribute
{
    public CommandHandlerAttribute()
    { }

    /// <summary>
    /// Name of the command/tooltip
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Description shown on commandname or tooltip hover
    /// </summary>
    public string Description { get; set; }
}
