using UnityEngine;

/// <summary>
/// One entry of a shop grid: an item's icon, title, description and purchase button.
/// </summary>
public class ShopEntry : MonoBehaviour
{
	public NGUIButton _PurchaseButton;
	public UITexture _IconTexture;
	public UILabel _TitleLabel;
	public UILabel _Description;

	/// <summary>
	/// The item shown, -1 until SetData shows one.
	/// </summary>
	protected int _index = -1;

	/// <summary>
	/// Shows item zIndex and remembers it; -1 when it isn't shown.
	/// </summary>
	public bool Show(int zIndex)
	{
		bool shown = SetData(zIndex);
		_index = shown ? zIndex : -1;
		return shown;
	}

	/// <summary>
	/// Shows item zIndex; false, and the entry hidden, when there is no such item to show.
	/// </summary>
	public virtual bool SetData(int zIndex)
	{
		return true;
	}

	public virtual int NumberOfItems
	{
		get { return 0; }
	}
}
