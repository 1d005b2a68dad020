/*
 * Fetches the shared RemoteBrainServer instance at Start and calls its Update every frame.
 */
using UnityEngine;

public class RemoteBrainBehaviour : MonoBehaviour {

	private RemoteBrain.RemoteBrainServer mRemoteBrainServer;

    private void Start () {
    	mRemoteBrainServer = RemoteBrain.RemoteBrainServer.instance;
    }

    private void Update () {
        mRemoteBrainServer.Update();
    }
    
}
