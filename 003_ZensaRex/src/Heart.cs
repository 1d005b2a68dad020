/*
 * Drives one heart icon. It has a filled sprite for current health, an optional second sprite for
 * health being lost, a minimum visible fill for tiny non-zero values, and an alpha pulse while
 * flashing.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
    public UIFilledSprite _Filling;
    public UIFilledSprite _LostFilling;
    public float _FlashFrequency = 5f;
    private bool _flash;
    public float _MinimumFillAmountWhenNonZero;
    private float _timer;

    public void SetHeartFillAmount(float value)
    {
        if (value > 0)
        {
            // A positive fill is raised to the minimum so it stays visible: with a minimum of 0.1,
            // 0.03 shows as 0.1, while 0 stays 0.
            _Filling.fillAmount = Mathf.Max(value, _MinimumFillAmountWhenNonZero);
        }
        else
        {
            _Filling.fillAmount = value;
        }
    }

    public void SetHeartHealthLost(float value)
    {
        // The lost-health sprite is optional; without it this call does nothing.
        if (_LostFilling != null)
        {
            if (value > 0)
            {
                _LostFilling.fillAmount = Mathf.Max(value, _MinimumFillAmountWhenNonZero);
            }
            else
            {
                _LostFilling.fillAmount = value;
            }
        }
    }

    public float GetHeartWidth()
    {
        // Width in world units; Hearts uses it to space new hearts.
        return (_Filling.worldRect.size.x);
    }

    public bool Flash
    {
        get
        {
            return _flash;
        }
        set
        {
            // Turning flashing off restores full opacity, since Update stops touching alpha.
            if (!value)
            {
                _Filling.alpha = 1;
            }
            // Only a change from off to on restarts the timer, so setting true again does not jump
            // the pulse.
            if(!_flash && value)
            {
                _timer = 0f;
            }
            _flash = value;
        }
    }

    private void Update()
    {
        if (_flash)
        {
            // Real time: the heart flashes at its rate whatever the time scale, and holds while paused.
            _timer += Time.timeScale > 0f ? Time.deltaTime/Time.timeScale : 0f;
            // The sine is mapped from [-1, 1] to [0, 1]; with frequency 5 one full pulse takes
            // about 1.26 seconds, starting at alpha 0.5.
            _Filling.alpha = (Mathf.Sin(_timer*_FlashFrequency)+1)/2;
        }
    }
}
