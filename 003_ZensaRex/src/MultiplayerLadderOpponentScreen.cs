/*
 * Opponent selection screen. Each time it is enabled it fills one placeholder per opponent in the
 * current ladder with an item cloned from a template, reuses items made on earlier visits, then
 * hides the template and the fight button.
 */
using System.Collections.Generic;
using UnityEngine;

public class MultiplayerLadderOpponentScreen : SceneSingleton<MultiplayerLadderOpponentScreen>
{
	private UIFolder _templateItem;
	public UIFolder TemplateItem
	{
		get
		{
			if(!_templateItem)
			{
				// The template is the first opponent item among the children, found even while
				// inactive, and cached after the first lookup.
				_templateItem = GetComponentsInChildren<MultiplayerLadderOpponentItem>(true)[0].GetComponent<UIFolder>();
			}

			return _templateItem;
		}
	}

	public NGUIButton _FightButton;
	private MultiplayerLadderOpponentPlaceholder[] _itemPlaceholders;
	private List<MultiplayerLadderOpponentItem> _items = new List<MultiplayerLadderOpponentItem>();

	private void OnEnable()
	{
		// The template is switched on while items are made so that clones start active; it is
		// hidden again once they are initialised.
		TemplateItem.gameObject.SetActive(true);

		if(_itemPlaceholders == null)
		{
			_itemPlaceholders = GetComponentsInChildren<MultiplayerLadderOpponentPlaceholder>(true);
		}

		for(int i = 0; i < MultiplayerLadderSaveGame.Instance.CurrentLadder._Opponents.Count; i++)
		{
			GetOrInstantiateItem(i).Initialise(MultiplayerLadderSaveGame.Instance.CurrentLadder._Opponents[i]);
		}
		
		TemplateItem.gameObject.SetActive(false);
		
		_FightButton.gameObject.SetActive(false);
	}

	private MultiplayerLadderOpponentItem GetOrInstantiateItem(int idx)
	{
		if(idx >= _items.Count)
		{
			// Needs a placeholder for every index; more opponents than placeholders throws
			// IndexOutOfRangeException.
			var instantiatedTemplateItem = GameObjectUtils.InstantiateAndAttach(TemplateItem.gameObject, 
				_itemPlaceholders[idx].gameObject, 
				false).GetComponent<MultiplayerLadderOpponentItem>();
			
			instantiatedTemplateItem.OnSelected += ItemSelected;
			_items.Add(instantiatedTemplateItem);
		}

		return _items[idx];
	}

	private void ItemSelected(MultiplayerLadderOpponent opponent)
	{
		Debug.LogError("This has become broken....shouldn't be too hard to fix :/");
	}
}
