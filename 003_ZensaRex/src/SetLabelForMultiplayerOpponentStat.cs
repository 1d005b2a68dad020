/*
 * Writes one chosen stat of a ladder opponent into this object's UILabel. If the label's text when
 * the component woke up contains "###", the stat replaces that placeholder; otherwise the stat
 * replaces the whole text.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class SetLabelForMultiplayerOpponentStat : MultiplayerOpponentDisplayItem
{
    public enum Stat
    {
        NAME,
        FIGHT_STRENGTH,
    }
    public Stat _Stat;

    private UILabel _label;
    private string _templateText;

    private void Awake()
    {
        _label = GetComponent<UILabel>();

        // The text set in the editor is kept as a template, so later calls can still find the
        // placeholder after the label has been overwritten.
        _templateText = _label.text;
    }

    public override void InitialiseForOpponent(MultiplayerLadderOpponent opponent)
    {
        string text = "";
        switch(_Stat)
        {
            case Stat.NAME:
                text = opponent._Name;
        break;
            case Stat.FIGHT_STRENGTH:
                // The normalised strength is scaled to 0–100 and shown with at least two digits,
                // so 0.05 gives "05".
                text = string.Format("{0:00}", opponent._NormalisedFightStrength * 100.0f);
        break;
        }

        if( _templateText.Contains("###") )
        {
            _label.text = _templateText.Replace("###", text);
        }
        else
        {
            _label.text = text;
        }
    }
}
