/*
 * Writes one FightStats value, chosen by _Type, into the UILabel on the same object every frame.
 * Awake keeps the label's authored text as a template. ReplaceHash puts the value in place of each
 * '#' in that template, or shows the bare value when the template has no '#'.
 */
using UnityEngine;

public class FightStatsDisplay : MonoBehaviour
{
    public enum FightStatType
    {
        Coins,
        BestStrike,
        AverageStrike,
        LastStrike,
        CoinsForWinning,
        CoinsAtStartOfFight,
        LastAfterTouch,
        TimeBonus,
        Grade,
        CoinsNotWon,
    }


    public FightStatType _Type;

    UILabel _label;
    /// <summary>
    /// This keeps the authored text, because Update overwrites _label.text with the filled-in
    /// result.
    /// </summary>
    string  _labelTextMask;


    void Awake()
    {
        _label = GetComponent<UILabel>();
        // The template is captured once, before any Update, so later frames still find the '#'
        // placeholders.
        _labelTextMask = _label.text;
    }


    void Start()
    {
    }


    /// <summary>
    /// The fight values are polled every frame rather than pushed, so the label follows coins and
    /// strikes as they change during the fight.
    /// </summary>
    void Update()
    {
        if (_label != null)
        {
            switch (_Type)
            {
                case FightStatType.Coins:                
                    ShowCoins();            
                    break;

                case FightStatType.CoinsForWinning:                
                    ShowWinningCoins();            
                    break;

                case FightStatType.TimeBonus:                
                    ShowTimeBonus();            
                    break;

                case FightStatType.BestStrike:          
                    ShowBestStrike();       
                    break;

                case FightStatType.AverageStrike:          
                    ShowAverageStrike();       
                    break;

                case FightStatType.LastStrike:          
                    ShowLastStrike();       
                    break;

                case FightStatType.CoinsAtStartOfFight: 
                    ShowCoinsAtStartOfFight();  
                    break;
                    
                case FightStatType.LastAfterTouch:          
                    ShowLastAfterTouch();       
                    break;

                case FightStatType.Grade:          
                    ShowGrade();       
                    break;

                case FightStatType.CoinsNotWon:          
                    ShowCoinsNotWon();       
                    break;
            }
        }
    }


    void ShowCoins()
    {
        _label.text = ReplaceHash(FightStats.IntCoins.ToString());
    }


    void ShowTimeBonus()
    {
        _label.text = ReplaceHash(FightStats.TimeBonus.ToString());
    }

    void ShowBestStrike()
    {
        // "f1" gives one decimal place, so 73.46 shows as "73.5".
        _label.text = ReplaceHash(FightStats.BestStrike.ToString("f1"));
    }

    void ShowAverageStrike()
    {
        _label.text = ReplaceHash(FightStats.AverageStrike.ToString("f1"));
    }

    void ShowLastStrike()
    {
        _label.text = ReplaceHash(FightStats.LastStrike.ToString("f1"));
    }

    void ShowWinningCoins()
    {
        _label.text = ReplaceHash(FightStats.WinningCoins.ToString());
    }


    void ShowCoinsNotWon()
    {
        // Coins not won combine the rounded unawarded float coins and the winning coins. For
        // example, 12.6 and 50 give 13 + 50 = 63.
        int coinsNotWon = Mathf.RoundToInt(FightStats.FloatCoinsNotAwarded) + FightStats.WinningCoins;
        _label.text = ReplaceHash(coinsNotWon.ToString());
    }


    void ShowCoinsAtStartOfFight()
    {
        _label.text = ReplaceHash(FightStats.TotalCoinsAtStartOfFight.ToString());
    }


    void ShowLastAfterTouch()
    {
        _label.text = ReplaceHash(FightStats.AfterTouch.ToString("f1"));
    }


    void ShowGrade()
    {
        // The grade is already a symbol string from the settings, so no number formatting is
        // needed.
        _label.text = ReplaceHash(FightStats.BattleGrade);
    }


    /// <summary>
    /// Every '#' in the template is replaced. For example, "# coins" with "40" becomes "40 coins",
    /// while a template without '#' yields just "40".
    /// </summary>
    string ReplaceHash(string text)
    {
        string s = string.Empty;

        if (_labelTextMask.Contains("#"))
        {
            s = _labelTextMask.Replace("#", text);
        }

        else
        {
            s = text;
        }

        return s;
    }
}
