// Plays the host's part (Unity is not rebuilt): builds a small scene of real game objects, sets
// the game's behaviours going and runs frames until stopped with Ctrl+C.
using System;
using System.Threading;
using UnityEngine;

public static class HostExample
{
    /// <summary>The scene: a camera, a world with a mesh and a player holding an inactive sword, and RemoteBrain.</summary>
    public static void BuildScene()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(0, 1, -10);

        GameObject world = new GameObject("World");
        GameObject ground = new GameObject("Ground");
        ground.transform.parent = world.transform;
        ground.AddComponent<MeshFilter>().mesh.bounds = new Bounds(Vector3.zero, new Vector3(10, 0.1f, 10));
        ground.AddComponent<MeshRenderer>();

        GameObject player = new GameObject("Player");
        player.transform.parent = world.transform;
        player.transform.localPosition = new Vector3(1, 0, 2);
        player.transform.localRotation = Quaternion.Euler(0, 90, 0);
        GameObject sword = new GameObject("Sword");
        sword.transform.parent = player.transform;
        sword.SetActive(false);

        new GameObject("RemoteBrain").AddComponent<RemoteBrainBehaviour>();
    }

    public static void Main()
    {
        BuildScene();
        bool stopped = false;
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped = true; };
        while (!stopped)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(16);
        }
    }
}
