using UnityEngine;

/// <summary>
/// The opponent's mana bar: a number of segments, filled to a fractional number of them.
/// </summary>
public class PowerSegments : MonoBehaviour
{
	public UIFilledSprite[] _Segments = new UIFilledSprite[0];
	/// <summary>
	/// Played when a segment's mana is spent, one for each segment.
	/// </summary>
	public Timeline[] _UsedTimelines = new Timeline[0];

	public int NumberOfSegments { get; private set; }
	public float FilledSegments { get; private set; }

	public void Initialise(int zNumberOfSegments, float zFilledSegments)
	{
		NumberOfSegments = zNumberOfSegments;
		SetPowerChunks(zFilledSegments);
	}

	/// <summary>
	/// Fills whole segments and the next one by the fraction left: 1.5 fills the first and half the second.
	/// </summary>
	public void SetPowerChunks(float zFilledSegments)
	{
		FilledSegments = Mathf.Clamp(zFilledSegments, 0f, NumberOfSegments);
		for (int i = 0; i < _Segments.Length; i++)
		{
			_Segments[i].fillAmount = Mathf.Clamp01(FilledSegments - i);
		}
	}

	/// <summary>
	/// Shows that segment zIndex (0 first) was spent.
	/// </summary>
	public void ChunkUsed(int zIndex)
	{
		if (zIndex < _UsedTimelines.Length && _UsedTimelines[zIndex] != null)
		{
			_UsedTimelines[zIndex].Play();
		}
	}
}
