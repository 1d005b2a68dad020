using UnityEngine;

/// <summary>
/// A step of the game's start. The step is a component: the engine calls its Start, and the step
/// reports through its own OnSuccess and OnFailure events.
/// </summary>
public abstract class StartupFlowStep : MonoBehaviour
{
}
