/*
 * Shows a warrior's health, or the player's when no warrior is set, as a row of heart icons. There
 * is one heart per whole point of maximum health, and each frame the row is resized to match. The
 * main fill shows the real health at once. The lost-health fill follows a smoothed value that
 * moves toward it at a capped rate, so drops show as a trailing bar. The template heart is always
 * heart 0, and clones are placed from it toward the chosen anchor side.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Hearts : MonoBehaviour 

{
    /// <summary>
    /// The integer values are not read; direction comes from the comparison in
    /// UpdateNumberOfHearts.
    /// </summary>
    public enum FillAnchor
    {
        Left = 1,
        Right = -1,
    }
	
    public Warrior _Warrior;
    public Heart _Template;
    public float _MaxChangePerSecond = 0.9f;
    public float _Spacing;
    public float _LastHeartFudgeMinimumFill = 0.1f;
    public FillAnchor _FillAnchor = FillAnchor.Left;
    /// <summary>
    /// Smoothed health used only for the lost-health layer; it lags the real health.
    /// </summary>
    private float _currentHealth;
    private List<Heart> _hearts = new List<Heart>();

    private void Start()
    {
        // Starting at the real value avoids an opening animation from zero.
        _currentHealth = TargetHealth();
        // The template becomes heart 0, so at least one heart exists before the first resize.
        _hearts.Add(_Template);
        UpdateNumberOfHearts(MaxHealth());
    }

    private void UpdateNumberOfHearts(int numberOfHearts)
    {
        if (numberOfHearts > _hearts.Count)
        {
            // Left anchor grows to the right (+1), Right anchor grows to the left (-1).
            var sign = (_FillAnchor == FillAnchor.Left ? 1f : -1f);
            for (int heartNumber = _hearts.Count; heartNumber < numberOfHearts; heartNumber++)
            {
                // Each clone copies the heart before it and shifts by width plus spacing, so
                // hearts form an evenly spaced line; this relies on the list not being empty.
                var newHeart = GameObjectUtils.Instantiate(_hearts[heartNumber - 1].gameObject)
                    .GetComponent<Heart>();
                newHeart.transform.position += Vector3.right * (_Spacing + _Template.GetHeartWidth()) * sign;
                _hearts.Add(newHeart);
            }
        }
        else
        {
            // Extra hearts are destroyed from the end, so the row shrinks away from the anchor.
            for (int heartNumber = _hearts.Count - 1; heartNumber >= numberOfHearts; heartNumber--)
            {
                Destroy(_hearts[heartNumber].gameObject);
                _hearts.RemoveAt(heartNumber);
            }
        }

        for (int index = 0; index < _hearts.Count; index++)
        {
            // Only heart 0, the last to empty as health falls, gets the minimum fill, so a tiny
            // remainder of health stays visible.
            _hearts[index]._MinimumFillAmountWhenNonZero = index == 0 ? _LastHeartFudgeMinimumFill : 0f;
        }
    }

    private void Update()
    {
        // Resizing every frame keeps the row in step with changes to maximum health.
        UpdateNumberOfHearts(MaxHealth());
        // With the default 0.9 per second, a drop from 3 to 2.4 takes about 0.67 seconds to reach
        // the lost-health layer.
        _currentHealth = Mathf.MoveTowards(_currentHealth, TargetHealth(), _MaxChangePerSecond*Time.deltaTime);
        for (int heartNumber = 0; heartNumber < _hearts.Count; heartNumber++)
        {
            // Each heart takes the share of health between its index and index + 1: at 2.4, hearts
            // 0 and 1 are full, heart 2 is 0.4, heart 3 is empty.
            if (_currentHealth > heartNumber + 1)
            {
                _hearts[heartNumber].SetHeartHealthLost(1);
            }
            else if (_currentHealth < heartNumber)
            {
                _hearts[heartNumber].SetHeartHealthLost(0);
            }
            else
            {
                _hearts[heartNumber].SetHeartHealthLost(_currentHealth - heartNumber);
            }

            // The main fill uses the real health with the same banding, so it drops at once while
            // the lost layer above trails.
            if (TargetHealth() > heartNumber + 1)
            {
                _hearts[heartNumber].SetHeartFillAmount(1);
            }
            else if (TargetHealth() < heartNumber)
            {
                _hearts[heartNumber].SetHeartFillAmount(0);
            }
            else
            {
                _hearts[heartNumber].SetHeartFillAmount(TargetHealth() - heartNumber);
            }

        }
    }

    /// <summary>
    /// Rounds up, so a maximum of 4.2 gives five hearts.
    /// </summary>
    private int MaxHealth()
    {
        if (_Warrior != null)
        {
            return
                Mathf.CeilToInt(
                    RuntimeWarriorStats.Instance.GetMaxHealth(_Warrior._WhoAmI == Warrior.WarriorType.First
                        ? WarriorType.Local
                        : WarriorType.Foreign));
        }
        else
        {
            // Without a warrior, the player's stored stats are used.
            return Mathf.CeilToInt(PlayerStats.Instance.MaxHealth);
        }
    }

    private float TargetHealth()
    {
        if (_Warrior != null)
        {
            return RuntimeWarriorStats.Instance.GetHealth(_Warrior._WhoAmI == Warrior.WarriorType.First
                        ? WarriorType.Local
                        : WarriorType.Foreign);
        }
        else
        {
            return (float)PlayerStats.Instance.Health;
        }
    }
}
