/*
 * Drives a RemoteClient against the scene's RemoteBrainServer. RemoteClient.Synced connects and
 * collects messages after the handshake. Tests then change the scene and wait for the matching
 * message, or send updates and triggers and pump frames until the scene reflects them. Each client
 * is disposed through using, so every test starts a fresh connection. The last test shows that
 * after a silent client is dropped, the next one gets the whole scene again.
 */
using System;
using Object = UnityEngine.Object;
using System.Linq;
using RemoteBrain;
using RemoteBrain.Network.NetMessages;
using UnityEngine;
using Xunit;
using Update = RemoteBrain.Network.NetMessages.NetMessage.ENetGameObjectUpdateType;
using Action = RemoteBrain.Network.NetMessages.NetMessage.ENetAction;

namespace Tests
{
    public class RemoteBrainTests
    {
        [Fact]
        public void TheClientReceivesTheWholeSceneAfterTheHandshake()
        {
            using RemoteClient client = RemoteClient.Synced();

            // The handshake comes before any scene message.
            Assert.Equal(Action.Handshake, client.Messages[0].Action);
            Received world = client.Added("World"), ground = client.Added("Ground"), player = client.Added("Player");
            Received sword = client.Added("Sword"), camera = client.Added("Main Camera");
            // A root object is sent with parent 0, and a child is sent with its parent's id.
            Assert.Equal(0, world.Parent);
            Assert.Equal(world.Id, ground.Parent);
            // Renderer and camera kinds travel as the integer values of GameObjectHolder's enums.
            Assert.Equal((int)GameObjectHolder.ERenderer.Mesh, ground.Renderer);
            Assert.Equal(new Vector3(5, 0.05f, 5), ground.BoundsMax);
            // Vector(0) is the local position and Vector(1) the rotation in degrees.
            Assert.Equal(new Vector3(1, 0, 2), player.Vector(0));
            Assert.Equal(new Vector3(0, 90, 0), player.Vector(1));
            Assert.Equal(player.Id, sword.Parent);
            // An inactive object is still sent, flagged as inactive.
            Assert.False(sword.Active);
            Assert.Equal((int)GameObjectHolder.ECamera.Perspective, camera.Camera);
            Assert.Equal(60f, camera.FieldOfView);
            Received uiCamera = client.Added("UI Camera");
            Assert.Equal((int)GameObjectHolder.ECamera.Orthograpic, uiCamera.Camera);
            // For an orthographic camera the FieldOfView field carries the orthographic size.
            Assert.Equal((5f, 5f), (uiCamera.FieldOfView, Scene.Find("UI Camera").camera.orthographicSize));
            // An object with neither renderer nor camera reports 0 for both.
            Assert.Equal(0, world.Renderer + world.Camera);
        }

        [Fact]
        public void ChangesInTheSceneAreSentAsTheyHappen()
        {
            using RemoteClient client = RemoteClient.Synced();
            GameObject crate = new GameObject("Crate");
            // WaitFor pumps until a message matches and returns null if none arrives within its
            // limit.
            Received added = client.WaitFor(m => m.Action == Action.AddGameObject && m.Name == "Crate");
            Assert.NotNull(added);

            crate.transform.localPosition = new Vector3(3, 4, 5);
            crate.name = "Box";
            crate.SetActive(false);
            // Returns the latest update of the given kind for the crate, or null if there is none.
            Func<Update, Received> update = type => client.Messages.LastOrDefault(m => m.Update?.InstanceID == added.Id && m.Update.UpdateType == type);
            // All three changes are made in one frame; the test waits only for the position
            // update, then expects the name and active updates to be there already.
            Assert.NotNull(client.WaitFor(m => m.Update?.InstanceID == added.Id && m.Update.UpdateType == Update.Position));
            Assert.Equal(new Vector3(3, 4, 5), (Vector3)update(Update.Position).Update.NewValue);
            Assert.Equal("Box", update(Update.Name).Update.NewValue);
            Assert.False((bool)update(Update.Active).Update.NewValue);

            Object.Destroy(crate);
            Received removed = client.WaitFor(m => m.Action == Action.Remove);
            // A removal carries the object's id as its first integer.
            Assert.Equal(added.Id, removed.Int(0));

            Camera lens = Scene.Find("Main Camera").camera;
            lens.enabled = false;
            Received disabled = client.WaitFor(m => m.Update?.InstanceID == client.Added("Main Camera").Id && m.Update.UpdateType == Update.CameraEnbaled);
            // The camera is turned back on at once so later tests see it enabled.
            lens.enabled = true;
            Assert.False((bool)disabled.Update.NewValue);
        }

        [Fact]
        public void AChildMadeInactiveAfterItWasSentIsNotAddedAgain()
        {
            using RemoteClient client = RemoteClient.Synced();
            GameObject blade = new GameObject("Blade"), hilt = new GameObject("Hilt");
            // Blade was created before Hilt, so once Hilt's add has arrived, Blade's is in the
            // list.
            Assert.NotNull(client.WaitFor(m => m.Action == Action.AddGameObject && m.Name == "Hilt"));
            int bladeId = client.Added("Blade").Id;

            blade.transform.parent = hilt.transform;
            blade.SetActive(false);
            Assert.NotNull(client.WaitFor(m => m.Update?.InstanceID == bladeId && m.Update.UpdateType == Update.Active));
            for (int frame = 0; frame < 20; frame++)
                client.Pump();
            Assert.Single(client.Messages, m => m.Action == Action.AddGameObject && m.Name == "Blade");
            // Destroying the hilt also removes the blade now parented under it.
            Object.Destroy(hilt);
        }

        [Fact]
        public void EditsFromTheClientChangeTheScene()
        {
            // Both objects exist before the client connects, so they are part of the first full
            // scene.
            GameObject lens = new GameObject("Lens");
            lens.AddComponent<Camera>();
            GameObject holder = new GameObject("Holder");
            using RemoteClient client = RemoteClient.Synced();
            int id = client.Added("Lens").Id;

            client.Send(new NetUpdateGameObjectMessage(id, Update.Position, new Vector3(7, 8, 9)));
            client.Send(new NetUpdateGameObjectMessage(id, Update.Name, "Telescope"));
            client.Send(new NetUpdateGameObjectMessage(id, Update.Parent, client.Added("Holder").Id));
            client.Send(new NetUpdateGameObjectMessage(id, Update.FieldOfView, 35f));
            client.Send(new NetUpdateGameObjectMessage(id, Update.Active, false));
            // Active is sent last, so pumping stops once the lens goes inactive, with a limit of
            // 40 frames.
            for (int frame = 0; frame < 40 && lens.activeSelf; frame++)
                client.Pump();

            Assert.Equal(new Vector3(7, 8, 9), lens.transform.localPosition);
            Assert.Equal("Telescope", lens.name);
            Assert.Same(holder.transform, lens.transform.parent);
            Assert.Equal(35f, lens.camera.fieldOfView);
            Assert.False(lens.activeSelf);
            Object.Destroy(holder);
        }

        [Fact]
        public void TriggersRunAndTheSyncTriggerTogglesMirroring()
        {
            int runs = 0;
            RemoteBrainServer.instance.AddRemoteTrigger("Count", () => runs++);
            RemoteBrainServer.instance.AddRemoteTrigger("Count", () => runs += 100);
            // The second trigger with the same name logs an error, and the count below shows the
            // first callback stays.
            Assert.Contains(Scene.Logs.ToArray(), l => l.StartsWith("Error") && l.Contains("Trigger with name \"Count\" already exists"));

            using RemoteClient client = RemoteClient.Synced();
            Received count = client.Messages.Last(m => m.Action == Action.AddTrigger && m.Name == "Count");
            client.SendTrigger(count.TriggerId);
            for (int frame = 0; frame < 40 && runs == 0; frame++)
                client.Pump();
            // Exactly 1 means only the first callback ran, once; the second one would have added
            // 100.
            Assert.Equal(1, runs);

            int sync = client.Messages.Last(m => m.Name == "Disable Scene Synchronization").TriggerId;
            client.SendTrigger(sync);
            Received renamed = client.WaitFor(m => m.Action == Action.UpdateTrigger);
            // The sync trigger keeps its id and is renamed to the action a second press would
            // take.
            Assert.Equal(("Enable Scene Synchronization", sync), (renamed.Name, renamed.TriggerId));
            GameObject player = Scene.Find("Player");
            player.transform.localScale = new Vector3(2, 2, 2);
            // While mirroring is off, a scale change sends no update within a limit of 1.
            Assert.Null(client.WaitFor(m => m.Update?.UpdateType == Update.Scale, 1));

            // Only messages after this point are searched, so an earlier scale update cannot
            // satisfy the wait.
            int enabledAt = client.Messages.Count;
            client.SendTrigger(sync);
            Assert.Equal("Disable Scene Synchronization", client.WaitFor(m => m.Action == Action.UpdateTrigger).Name);
            Assert.NotNull(client.WaitFor(m => m.Update?.UpdateType == Update.Scale, seen: enabledAt));
            // The player's scale is put back for later tests.
            player.transform.localScale = Vector3.one;
        }

        [Fact]
        public void ASilentClientGetsKeepAlivesThenIsDroppedAndTheNextGetsTheSceneAgain()
        {
            using (RemoteClient silent = RemoteClient.Synced())
            {
                // A client that sends nothing first receives keep-alives.
                Assert.NotNull(silent.WaitFor(m => m.Action == Action.KeepAlive, 15));
                // The predicate never matches, so this just waits out the limit, after which the
                // server has closed the connection.
                Assert.Null(silent.WaitFor(m => false, 15));
                Assert.True(silent.Closed);
            }
            using RemoteClient next = RemoteClient.Synced();
            Assert.NotNull(next.Added("Ground"));
        }
    }
}
