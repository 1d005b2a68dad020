/*
 * Shows a rank-specific sprite on ranks 1 to 3 by setting the sprite name, and deactivates its own
 * object for any other rank.
 */
using P31;
using UnityEngine;

public class LeaderboardRankSprite : LeaderboardDisplayItem
{
	public string _Rank1Sprite;
	public string _Rank2Sprite;
	public string _Rank3Sprite;
	
	private UISprite _sprite;
	/// <summary>
	/// Looks up the UISprite on this object on first use and caches it.
	/// </summary>
	private UISprite Sprite
	{
		get 
		{
			if (_sprite == null)
			{
				_sprite = gameObject.GetComponent<UISprite>();
			}
			
			return _sprite;
		}
	}
	
	public override void InitialiseForEntry(LeaderboardService.RankedLeaderboardEntry entry)
	{
		switch(entry.rank)
		{
			case 1:
				gameObject.SetActive(true);
				Sprite.spriteName = _Rank1Sprite;
				break;
			case 2:
				gameObject.SetActive(true);
				Sprite.spriteName = _Rank2Sprite;
				break;
			case 3:
				gameObject.SetActive(true);
				Sprite.spriteName = _Rank3Sprite;
				break;
			// Any rank outside 1 to 3, including 0, hides this object.
			default:
				gameObject.SetActive(false);
				break;
		}
	}
}
