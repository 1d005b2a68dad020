using System;
using UnityEngine;

/// <summary>
/// A timeline of length seconds that plays in game time from its start and stops at its end.
/// </summary>
public class Timeline : MonoBehaviour
{
	public float length = 1f;

	float _time;
	bool _playing;

	public event Action OnFinishedPlaying;

	public bool isPlaying
	{
		get { return _playing; }
	}

	public float time
	{
		get { return _time; }
	}

	/// <summary>
	/// Plays from the start, or on from where it stands.
	/// </summary>
	public void Play(bool zFromStart = true)
	{
		if (zFromStart)
		{
			_time = 0f;
		}
		_playing = true;
	}

	public void Stop()
	{
		_playing = false;
	}

	public void GotoTime(float zTime)
	{
		_time = Mathf.Clamp(zTime, 0f, length);
	}

	public void GotoAndStop(float zTime)
	{
		GotoTime(zTime);
		Stop();
	}

	public void GoToEnd()
	{
		GotoTime(length);
	}

	void Update()
	{
		if (!_playing)
		{
			return;
		}
		GotoTime(_time + Time.deltaTime);
		if (_time >= length)
		{
			_playing = false;
			if (OnFinishedPlaying != null)
			{
				OnFinishedPlaying();
			}
		}
	}
}
