/// <summary>
/// Each name is sent as the HTTP method; GET requests carry no body.
/// </summary>
public enum HttpMethod
{
	GET,
	POST,
	PUT,
	DELETE
}
