/*
 * When triggered, activates the game object of the build number label.
 */
using UnityEngine;

public class SetBuildNumberLabelActive : EventReceiver
{
    public UILabel _BuildNumberLabel;
    public override void Trigger()
    {
        _BuildNumberLabel.gameObject.SetActive(true);
    }
}
