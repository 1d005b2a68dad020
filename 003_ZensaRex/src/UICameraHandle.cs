/*
 * Scene singleton that caches its object's Camera component in Awake so other code can read it.
 */
using UnityEngine;

public class UICameraHandle : SceneSingleton<UICameraHandle> {

    protected override void Awake() {
        base.Awake();
        Camera = GetComponent<UnityEngine.Camera>();
    }

    public UnityEngine.Camera Camera { get; private set; }
}
