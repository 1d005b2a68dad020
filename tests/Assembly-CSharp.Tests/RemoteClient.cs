// A remote client of the RemoteBrain server for the tests: speaks the protocol over TCP and runs
// the host's frames while it waits, as the example does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using RemoteBrain.Network.NetMessages;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The example's scene with the game server stand-in, started once, as the example starts them:
    /// RemoteBrain listens from its first frame.
    /// </summary>
    public static class Scene
    {
        public static readonly List<string> Logs = new List<string>();
        public static readonly string Address;
        public static readonly GameServerStandIn Server;

        static Scene()
        {
            // each run starts as a newly installed game
            System.IO.Directory.Delete(Application.persistentDataPath, true);
            LogHandler.RegisterLogCallback((text, stack, type) => { lock (Logs) Logs.Add(type + ": " + text); });
            Server = new GameServerStandIn(GameConfig.GameServerURL);
            HostExample.BuildScene();
            PlayerLoop.RunFrame();
            // the shop blocks input until the store has listed its products
            RunUntil(() => !UICamera.disableAllInput, 50);
            lock (Logs)
                Address = Logs.Select(l => l.Split("Listening on: ")).First(p => p.Length == 2)[1];
        }

        /// <summary>Runs frames until the condition holds or the frames run out.</summary>
        public static bool RunUntil(Func<bool> condition, int frames = 200)
        {
            for (int frame = 0; frame < frames && !condition(); frame++)
            {
                PlayerLoop.RunFrame();
                Thread.Sleep(2);
            }
            return condition();
        }

        public static bool Logged(string text)
        {
            lock (Logs)
                return Logs.Any(l => l.Contains(text));
        }

        public static GameObject Find(string name)
        {
            return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().First(go => go.name == name);
        }
    }

    /// <summary>A message as the client received it: decoded by the project's codec, fields read off the bytes.</summary>
    public sealed class Received
    {
        public NetMessage Message;
        public NetMessage.ENetAction Action;
        byte[] mBody;

        public Received(byte[] frame)
        {
            int pos = 0;
            Message = NetMessage.DecodeMessage(frame, ref pos, frame.Length);
            Action = (NetMessage.ENetAction)BitConverter.ToInt32(frame, 4);
            mBody = frame.Skip(8).ToArray();
        }

        public int Int(int offset) { return BitConverter.ToInt32(mBody, offset); }
        public float Float(int offset) { return BitConverter.ToSingle(mBody, offset); }
        public string Text(int offset) { return Encoding.UTF8.GetString(mBody, offset + 4, Int(offset)); }
        public int TextEnd(int offset) { return offset + 4 + Int(offset); }

        // AddGameObject: id, parent, name, active, position, rotation, scale, renderer [...], camera [...]
        public int Id { get { return Int(0); } }
        public int Parent { get { return Int(4); } }
        public string Name
        {
            get
            {
                return Action == NetMessage.ENetAction.AddGameObject ? Text(8)
                    : Action == NetMessage.ENetAction.AddTrigger || Action == NetMessage.ENetAction.UpdateTrigger ? Text(0) : null;
            }
        }
        public bool Active { get { return mBody[TextEnd(8)] != 0; } }
        public Vector3 Vector(int index) { int at = TextEnd(8) + 1 + index * 12; return new Vector3(Float(at), Float(at + 4), Float(at + 8)); }
        public int Renderer { get { return Int(TextEnd(8) + 37); } }
        public Vector3 BoundsMax { get { return new Vector3(Float(TextEnd(8) + 56), Float(TextEnd(8) + 60), Float(TextEnd(8) + 64)); } }
        int CameraAt { get { return TextEnd(8) + 41 + (Renderer > 0 ? 27 : 0); } }
        public int Camera { get { return Int(CameraAt); } }
        public float FieldOfView { get { return Float(CameraAt + 5); } }
        // Add and update trigger: name, id
        public int TriggerId { get { return Int(TextEnd(0)); } }
        public NetUpdateGameObjectMessage Update { get { return Message as NetUpdateGameObjectMessage; } }
    }

    public sealed class RemoteClient : IDisposable
    {
        public const int Port = 61234;
        readonly Socket mSocket;
        readonly List<byte> mBuffer = new List<byte>();
        public readonly List<Received> Messages = new List<Received>();
        public bool Closed;

        public RemoteClient(bool handshake = true)
        {
            mSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            mSocket.Connect(Scene.Address, Port);
            if (handshake)
                Send(new NetHandshakeMessage(1, 0));
        }

        public void Send(NetMessage message)
        {
            byte[] bytes = new byte[message.Size + 1];
            int pos = 0;
            Assert.True(message.Encode(bytes, ref pos));
            mSocket.Send(bytes, pos, SocketFlags.None);
        }

        public void SendTrigger(int id)
        {
            mSocket.Send(BitConverter.GetBytes(12).Concat(BitConverter.GetBytes((int)NetMessage.ENetAction.Trigger)).Concat(BitConverter.GetBytes(id)).ToArray());
        }

        /// <summary>Runs frames until a message that matches arrives after the ones already seen.</summary>
        public Received WaitFor(Func<Received, bool> match, double seconds = 5, int seen = -1)
        {
            seen = seen < 0 ? Messages.Count : seen;
            DateTime end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                Pump();
                Received found = Messages.Skip(seen).FirstOrDefault(match);
                if (found != null)
                    return found;
                seen = Messages.Count;
                if (Closed)
                    break;
            }
            return null;
        }

        /// <summary>Connects and waits for the whole scene: the active objects come with the sync trigger, inactive children a pass later.</summary>
        public static RemoteClient Synced()
        {
            RemoteClient client = new RemoteClient();
            Assert.NotNull(client.WaitFor(m => m.Action == NetMessage.ENetAction.AddTrigger && m.Name == "Disable Scene Synchronization"));
            for (int frame = 0; frame < 20; frame++)
                client.Pump();
            return client;
        }

        public Received Added(string name) { return Messages.LastOrDefault(m => m.Action == NetMessage.ENetAction.AddGameObject && m.Name == name); }

        public void Pump()
        {
            PlayerLoop.RunFrame();
            while (!Closed && mSocket.Poll(0, SelectMode.SelectRead))
            {
                byte[] chunk = new byte[8192];
                int size = mSocket.Receive(chunk);
                if (size == 0)
                    Closed = true;
                mBuffer.AddRange(chunk.Take(size));
            }
            while (mBuffer.Count >= 8 && BitConverter.ToInt32(mBuffer.ToArray(), 0) <= mBuffer.Count)
            {
                int size = BitConverter.ToInt32(mBuffer.ToArray(), 0);
                Messages.Add(new Received(mBuffer.Take(size).ToArray()));
                mBuffer.RemoveRange(0, size);
            }
            Thread.Sleep(5);
        }

        public void Dispose()
        {
            mSocket.Close();
            Closed = true;
            // let the server see the close and forget this client
            for (int frame = 0; frame < 5; frame++)
                Pump();
        }
    }
}
