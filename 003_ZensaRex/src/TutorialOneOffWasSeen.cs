/*
 * When triggered, records the configured one-off tutorial as seen in the tutorial save data.
 */
using UnityEngine;

public class TutorialOneOffWasSeen : EventReceiver {
    public string _OneOffName;

    public override void Trigger() {
        TutorialSaveGame.Instance.OneOffTutorialSeen(_OneOffName);
    }
}
