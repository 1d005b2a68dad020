/*
 * Every LateUpdate, even in the editor, copies world position, world rotation and local scale from
 * each source to the target at the same index.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Constraint : MonoBehaviour
{
    public Transform[] sources;
    public Transform[] targets;

    void LateUpdate()
    {
        // targets must have at least as many entries as sources.
        for (int i = 0; i < sources.Length; ++i)
        {
            targets[i].position = sources[i].position;
            targets[i].localScale = sources[i].localScale;
            targets[i].rotation = sources[i].rotation;
        }
    }
}
