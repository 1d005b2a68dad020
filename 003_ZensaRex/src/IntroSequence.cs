/*
 * Declares no members; all behaviour comes from SceneSingleton<IntroSequence>.
 */
using UnityEngine;

public class IntroSequence : SceneSingleton<IntroSequence>
{
}
