/*
 * Pauses the game by setting Time.timeScale to 0 and later restores the scale saved at pause time.
 * The guards make repeated Pause or UnPause calls do nothing, so the saved scale is never
 * overwritten with 0.
 */
using UnityEngine;  

public class GameTimeManager : LazilyCreatedSceneSingleton<GameTimeManager>
{
    private bool _paused;

    public bool Paused
    {
        get
        {
            return _paused;
        }
    }

    public float _TimeScale = 1f;

    private float _timeScaleBeforePause = 1f;

    protected override void OnDestroy()
    {
        base.OnDestroy();

        // If the manager is destroyed while paused, time is reset to 1 so the game is not left
        // frozen.
        if ( _paused == true )
        {
            Time.timeScale = 1f;
        }
    }

    public void Pause()
    {
        if (_paused == false )
        {
            _paused = true;
            _timeScaleBeforePause = Time.timeScale;
            Time.timeScale = 0f;
        }
    }

    public void UnPause()
    {
        if ( _paused == true )
        {
            _paused = false;
            Time.timeScale = _timeScaleBeforePause;
        }
    }
}
