/// <summary>
/// How a texture is loaded from its resource path: at once, on the calling frame.
/// </summary>
public enum LoadMethod
{
	Synchronous
}
