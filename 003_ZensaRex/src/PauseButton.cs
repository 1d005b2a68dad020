/*
 * Declares no members; all behaviour comes from HiddenSceneSingleton<PauseButton>.
 */
using UnityEngine;

public class PauseButton : HiddenSceneSingleton<PauseButton>
{
}
