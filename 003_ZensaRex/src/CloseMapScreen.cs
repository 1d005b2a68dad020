/*
 * When triggered, closes the map screen popup, passing true, unless the player is on one of the
 * six named tutorial sequences.
 */
using UnityEngine;

public class CloseMapScreen : EventReceiver
{
    public override void Trigger()
    {
        // Any one active sequence blocks closing; each sequence is looked up by name on every
        // trigger.
        if( TutorialSaveGame.Instance.IsOnTutorialSequence( TopLevelTutorial.Instance.GetSequence( "SEQUENCE1" ) )
                || TutorialSaveGame.Instance.IsOnTutorialSequence( TopLevelTutorial.Instance.GetSequence( "SEQUENCE2" ) )
                || TutorialSaveGame.Instance.IsOnTutorialSequence( TopLevelTutorial.Instance.GetSequence( "SEQUENCE3" ) )
                || TutorialSaveGame.Instance.IsOnTutorialSequence( TopLevelTutorial.Instance.GetSequence( "SEQUENCE4" ) )
                || TutorialSaveGame.Instance.IsOnTutorialSequence( TopLevelTutorial.Instance.GetSequence( "SEQUENCE5" ) )
                || TutorialSaveGame.Instance.IsOnTutorialSequence( TopLevelTutorial.Instance.GetSequence( "SEQUENCE6" ) ))
                return;

            MapScreen.Instance.ClosePopup(true);
    }
}
