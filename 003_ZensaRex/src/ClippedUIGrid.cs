using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of items in a draggable panel that holds only as many slots as the panel's clip range
/// shows, plus one: as the panel scrolls, slots that leave the view are moved along and filled
/// with the items coming into view. Item i stands at i * cellWidth along the grid, and a blank
/// widget spans all the items so the panel scrolls over the whole row.
/// </summary>
public abstract class ClippedUIGrid : MonoBehaviour
{
	public GameObject _GridItemTemplate;
	public float cellWidth = 100f;
	public float _ItemPadding;
	public UIDraggablePanel _DraggablePanel;

	protected List<Transform> _gridItems = new List<Transform>();
	protected int _numberOfSlots;

	int _numberOfItems;
	int[] _itemInSlot = new int[0];
	Transform _extent;

	/// <summary>
	/// Fills slotIndex with item itemIndex; false when there is no such item.
	/// </summary>
	protected abstract bool FillSlot(int slotIndex, int itemIndex);

	/// <summary>
	/// Makes the slots: the template and copies of it beside it.
	/// </summary>
	protected void Init()
	{
		_numberOfSlots = Mathf.CeilToInt(_DraggablePanel.panel.InternalClipRange.z / cellWidth) + 1;
		_gridItems.Clear();
		_gridItems.Add(_GridItemTemplate.transform);
		for (int i = 1; i < _numberOfSlots; i++)
		{
			_gridItems.Add(GameObjectUtils.InstantiateAndAttach(_GridItemTemplate, gameObject, false).transform);
		}
		_extent = new GameObject("Extent").transform;
		_extent.parent = transform;
		_extent.gameObject.AddComponent<UIWidget>().alpha = 0f;
		ClearCache();
	}

	protected void SetNumberOfItems(int zNumberOfItems)
	{
		_numberOfItems = zNumberOfItems;
		_extent.localScale = new Vector3(cellWidth * _numberOfItems, 1f, 1f);
		_extent.localPosition = new Vector3(cellWidth * (_numberOfItems - 1) * 0.5f, 0f, 0f);
	}

	/// <summary>
	/// Forgets what the slots hold, so the next RefreshGrid fills each again.
	/// </summary>
	protected void ClearCache()
	{
		_itemInSlot = new int[_numberOfSlots];
		for (int i = 0; i < _numberOfSlots; i++)
		{
			_itemInSlot[i] = int.MinValue;
		}
	}

	/// <summary>
	/// The slot that shows the item now, or -1.
	/// </summary>
	protected int GetSlotIndexForItem(int zItemIndex)
	{
		return System.Array.IndexOf(_itemInSlot, zItemIndex);
	}

	/// <summary>
	/// Gives each slot the item it shows from where the panel is scrolled: item i goes in slot
	/// i modulo the number of slots.
	/// </summary>
	protected void RefreshGrid()
	{
		Vector4 clip = _DraggablePanel.panel.InternalClipRange;
		float left = clip.x - clip.z * 0.5f - transform.localPosition.x;
		int first = Mathf.Max(0, Mathf.FloorToInt(left / cellWidth));
		for (int itemIndex = first; itemIndex < first + _numberOfSlots; itemIndex++)
		{
			int slotIndex = itemIndex % _numberOfSlots;
			if (_itemInSlot[slotIndex] != itemIndex)
			{
				_itemInSlot[slotIndex] = itemIndex;
				_gridItems[slotIndex].localPosition = new Vector3(cellWidth * itemIndex, 0f, 0f);
				FillSlot(slotIndex, itemIndex);
			}
		}
	}

	void LateUpdate()
	{
		if (_gridItems.Count > 0)
		{
			RefreshGrid();
		}
	}
}
