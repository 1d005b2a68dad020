using UnityEngine;

public class UpdatePlayerActivity : MonoBehaviour {
    // Use this for initialization
    private void Awake() {
        // Runs once for each instance when it wakes.
        PlayerStats.Instance.CheckAndPopulateActivity();
    }

    // Update is called once per frame
    private void Update() {
        
    }
}
