/*
 * Unity asset holding an array of animation clips, with no behaviour of its own.
 */
using UnityEngine;

public class AnimationPackData : ScriptableObject {

    public AnimationClip[] animations;
	
}
