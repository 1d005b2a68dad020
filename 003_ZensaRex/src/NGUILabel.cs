using UnityEngine;

/// <summary>
/// A label's text, written to the UILabel on the same object.
/// </summary>
public class NGUILabel : MonoBehaviour
{
	public string Text
	{
		get { return GetComponent<UILabel>().text; }
		set { GetComponent<UILabel>().text = value; }
	}
}
