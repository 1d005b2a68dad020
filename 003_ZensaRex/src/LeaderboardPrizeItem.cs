/*
 * Holds references to a timeline, a sprite and a label, with no behaviour of its own.
 */
using UnityEngine;
using P31;

public class LeaderboardPrizeItem : MonoBehaviour 
{
	public Timeline _ItemTimeline;
	
	public UISprite _Sprite;
	public UILabel _Label;
}
