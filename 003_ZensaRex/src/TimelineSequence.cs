using UnityEngine;

/// <summary>
/// Timelines played one after another; pausing holds the one playing where it is.
/// </summary>
public class TimelineSequence : MonoBehaviour
{
	public Timeline[] _Timelines = new Timeline[0];

	int _current = -1;
	bool _paused;

	public bool IsPlaying
	{
		get { return _current >= 0 && _current < _Timelines.Length; }
	}

	public Timeline Current
	{
		get { return IsPlaying ? _Timelines[_current] : null; }
	}

	public bool Paused
	{
		get { return _paused; }
		set
		{
			_paused = value;
			if (IsPlaying)
			{
				if (value) Current.Stop(); else Current.Play(false);
			}
		}
	}

	public void Play()
	{
		_current = 0;
		if (IsPlaying)
		{
			// while paused the first timeline waits at its start
			if (_paused) Current.GotoAndStop(0f); else Current.Play();
		}
	}

	void Update()
	{
		if (IsPlaying && !_paused && !Current.isPlaying)
		{
			_current++;
			if (IsPlaying)
			{
				Current.Play();
			}
		}
	}
}
