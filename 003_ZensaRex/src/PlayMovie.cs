/*
 * Starts a full-screen movie in Start, then plays _Timeline once on the first Update after that;
 * clearing _playing there stops the timeline from replaying.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[RequireComponent(typeof(GUITexture))]
public class PlayMovie : MonoBehaviour {
    public Texture _Movie;
    public Timeline _Timeline;

    GUITexture videoGUItex;
    AudioSource movieAS;

	private bool _playing = false;

	void Awake()
	{
		_playing = false;
	}

    void Start ()
	{
        Handheld.PlayFullScreenMovie("MC_Ident_Final_v1.mp4", Color.white, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFill);

		_playing = true;
    }

	void Update()
	{
		if (_playing)
		{
			_playing = false;
			_Timeline.Play();
		}
	}
}
