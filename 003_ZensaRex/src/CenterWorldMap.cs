/*
 * When triggered, moves the world map screen to the target's local position over the set duration,
 * eased by the curve.
 */
using UnityEngine;

public class CenterWorldMap : EventReceiver
{
    public Transform _Target;
    public AnimationCurve _AnimationCurve;
    public float _Duration = 0.5f;
	
	public override void Trigger() {
	    SceneSingleton<WorldMapScreen>.Instance.MoveToLocation(_Target.localPosition, _Duration, _AnimationCurve);
	}
}
