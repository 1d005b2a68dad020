/*
 * Event receiver that pauses or unpauses the game through GameTimeManager when triggered. A pause
 * with a positive _Duration sets a deadline that Update polls in order to unpause.
 */
using UnityEngine;

public class GameTimeManagerEvents : EventReceiver
{
    public enum Type
    {
        Pause,
        UnPause
    }

    public Type _Type;

    public float _Duration = 0f;

    private bool    _pauseForDuration;
    private float   _unPauseTime;

    public override void Trigger ( )
    {
        if ( _Type == Type.Pause )
        {
            if ( _Duration > 0f )
            {
                _pauseForDuration    = true;
                // Real time since startup is used because it keeps advancing while Time.timeScale
                // is 0.
                _unPauseTime        = Time.realtimeSinceStartup + _Duration;
            }

            GameTimeManager.Instance.Pause();
            return;
        }
        else
        {
            GameTimeManager.Instance.UnPause();
            return;
        }
    }

    void Update ()
    {
        if ( _pauseForDuration == true )
        {
            // The unpause fires on the first frame after the deadline, and the flag is cleared so
            // it happens only once.
            if( Time.realtimeSinceStartup > _unPauseTime )
            {
                _pauseForDuration = false;
                GameTimeManager.Instance.UnPause();
            }
        }
    }


}
