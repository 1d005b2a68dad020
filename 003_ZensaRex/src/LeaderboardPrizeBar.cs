/*
 * Builds three prize tiles under the grid and keeps them in sync with the current metadata. Each
 * tile reuses a child named Prize_0 to Prize_2 or is cloned from the template. Refresh on enable
 * shows one tile per reward tier, up to three. Pressing a tile logs analytics and opens the info
 * panel for its tier at the tile's position.
 */
using P31;
using UnityEngine;

public class LeaderboardPrizeBar : MonoBehaviour
{
	public LeaderboardPrizeInfo _PrizeInfoPanel;
	
	public LeaderboardPrize _PrizeTemplate;
	public UIGrid _PrizeGrid;
	
	private LeaderboardPrize[] _prizes;
	
	void Awake()
	{
		// The template is active while tiles are cloned so the clones start active; it is hidden
		// again after the loop.
		_PrizeTemplate.gameObject.SetActive(true);
		
		_prizes = new LeaderboardPrize[3];
		for (int i = 0; i < 3; i++)
		{
			string name = "Prize_" + i;
			_prizes[i] = _PrizeGrid.gameObject.FindComponent<LeaderboardPrize>(name);
			if (_prizes[i] == null)
			{
				GameObject newObject = GameObjectUtils.InstantiateAndAttach(_PrizeTemplate.gameObject, _PrizeGrid.gameObject);
				newObject.name = name;
				
				_prizes[i] = newObject.GetComponent<LeaderboardPrize>();
			}
			
			// A per-iteration copy gives each button lambda its own index; capturing i directly
			// would share the loop variable.
			int closedI = i;
			_prizes[i]._Button.Trigger.Triggered = () => 
			{
				WA.ui_clicked(SingletonAsset<ButtonNames>.Instance.GetName(_prizes[closedI]._Button._AnalyticsID) + "_LEAGUE_" + closedI);
				ButtonPressed(closedI);
			};
		}
		
		_PrizeTemplate.gameObject.SetActive(false);
	}
	
	void OnEnable()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		LeaderboardMetaData meta = Leaderboards.Instance.GetCurrentMetaData();
		
		if (meta == null)
		{
			for (int i = 0; i < _prizes.Length; i++)
			{
				if (_prizes[i] != null)
					_prizes[i].gameObject.SetActive(false);
			}
			
			return;
		}
		
		for(int i = 0; i < _prizes.Length; i++)
		{
			// Tiles beyond the number of reward tiers are hidden. Shown tiles take their name from
			// _PrizeNames at the same index, so that array needs an entry for each shown tier.
			if (i >= meta.rewardSchema.Length)
			{
				_prizes[i].gameObject.SetActive(false);
			}
			else
			{
				_prizes[i].gameObject.SetActive(true);
				_prizes[i].SetupPrize(meta.rewardSchema[i], LeaderboardStrings.Instance._PrizeNames[i].Translate());
			}
		}
		
		_PrizeGrid.Reposition();
	}
	
	private void ButtonPressed(int zIndex)
	{
		LeaderboardMetaData meta = Leaderboards.Instance.GetCurrentMetaData();		
		// A press does nothing while metadata is missing.
		if (meta == null)
		{
			return;
		}
		
		_PrizeInfoPanel.Show(meta.rewardSchema[zIndex], _prizes[zIndex].transform.position);
	}
}
