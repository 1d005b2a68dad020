using System;

/// <summary>
/// A request's body; its RequestConfig attribute names the route and verb.
/// </summary>
public interface IRequestDTO
{
}

/// <summary>
/// A response's body, read from the server's JSON.
/// </summary>
public interface IResponseDTO
{
}

[AttributeUsage(AttributeTargets.Class)]
public class RequestConfigAttribute : Attribute
{
	public string Route { get; private set; }
	public HttpMethod Method { get; private set; }

	public RequestConfigAttribute(string zRoute, HttpMethod zMethod)
	{
		Route = zRoute;
		Method = zMethod;
	}
}
