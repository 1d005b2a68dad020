/*
 * When enabled, switches on the front end's opponent warrior object.
 */
using UnityEngine;

public class MultiplayerLadderVSScreen : MonoBehaviour
{
    private void OnEnable()
    {
        {
            WarriorVisuals fakeVisuals = ScriptableObject.CreateInstance<WarriorVisuals>();

            SceneSingleton<FrontendScreenController>.Instance._OpponentWarrior.gameObject.SetActive(true);
        }
    }
}
