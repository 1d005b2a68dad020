/*
 * A clipped grid whose items are the warrior sets, each slot showing one set through a
 * WarriorBookEntry page. Start builds the pages, fills the grid and refreshes the scroll bar pips.
 * SetCollectedWarrior marks a set and warrior as newly collected so that filling that set's slot
 * prepares a reveal, and TriggerRevealOnCard plays it and clears the mark.
 */
using System.Collections;

using UnityEngine;

public class WarriorBookWidget : ClippedUIGrid {

	public WarriorSets _WarriorSets;
	public WarriorBookScrollbar _BookScrollBar;
	private WarriorBookEntry[] _entries;

	private bool _started = false;

	public UICenterOnChild _CenterOnChild;

	private int _currentSet = -1;
	private int _currentWarrior = -1;

	private void Start() {

		_started = true;

		Init();
		_entries = new WarriorBookEntry[_numberOfSlots];

		// Get Max number of warriors in an list
		var maxNumCards = 0;
		foreach (var set in _WarriorSets._SetList) {
			if (set._Warriors.Length > maxNumCards) {
				maxNumCards = set._Warriors.Length;
			}
		}

		// Each grid item is activated briefly because GetComponentInChildren skips inactive
		// objects; every page is sized to the largest set.
		for (int i = 0; i < _gridItems.Count; i++) {
			_gridItems[i].gameObject.SetActive(true);
			_entries[i] = _gridItems[i].gameObject.GetComponentInChildren<WarriorBookEntry>();
			_entries[i].Initialise(maxNumCards);
			_gridItems[i].gameObject.SetActive(false);
		}

		Refresh();

        _BookScrollBar.RefreshPips(_currentSet, _currentWarrior);
	}

	private IEnumerator ReCenterAfterDelay() {
		yield return new WaitForSeconds(0.1f);
		_CenterOnChild.Recenter();
	}

	private void OnEnable() {
		// OnEnable runs before the first Start, so the flag leaves the first pip refresh to Start.
		if (_started) {

            _BookScrollBar.RefreshPips(_currentSet, _currentWarrior);
		}
	}

	public void Refresh() {
		SetNumberOfItems(_WarriorSets._SetList.Length);
		ClearCache();
		RefreshGrid();
	}

	public void SetCollectedWarrior(int zSetIndex, int zWarriorIndex) {
        _currentSet = zSetIndex;
        _currentWarrior = zWarriorIndex;
		ClearCache();
	}

	protected override bool FillSlot(int slotIndex, int itemIndex) {
		// Items outside the set list leave the slot hidden and return false.
		if (itemIndex < 0 || itemIndex >= _WarriorSets._SetList.Length) {
			_gridItems[slotIndex].gameObject.SetActive(false);
			return false;
		}

		_gridItems[slotIndex].gameObject.SetActive(true);
		// Only the slot showing the marked set gets the reveal flag; the warrior index is passed
		// to every slot but used only there.
		_entries[slotIndex].UpdateSet(_WarriorSets._SetList[itemIndex], _currentSet == itemIndex, _currentWarrior);

		return true;
	}

	public void TriggerRevealOnCard() {
		var entryIndex = GetSlotIndexForItem(_currentSet);
		_entries[entryIndex].TriggerRevealOnCard(_currentWarrior);
		// Clearing both marks after revealing keeps later fills from hiding the card again.
		_currentSet = -1;
		_currentWarrior = -1;
		_CenterOnChild.Recenter();
	}

}
