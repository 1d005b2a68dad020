/*
 * Drives one server connection through repeated Update calls. While connected, it hands the
 * outgoing queue to the connection and runs the connection's update. On failure it disconnects;
 * otherwise it collects decoded incoming messages. While not connected, it polls the listener.
 */
namespace RemoteBrain
{
    public class NetworkManagerServer : Network.NetworkManager
   {
        private ServerConnection mServerConnection;

        public NetworkManagerServer()
            : base()
        {
            mServerConnection = new ServerConnection();
        }

        public bool Connected { get { return mServerConnection.Connected; } }

        public void Listen(int port)
        {
            mServerConnection.Listen(port);
        }

        public void Update()
        {
            UpdateConnection();
        }

        protected void UpdateConnection()
        {
            if (mServerConnection.Connected)
            {
                // Encoding comes before Update, and incoming messages are decoded only when Update
                // returns true.
                mServerConnection.EncodeOutgoing(mOutgoingMessages);
                if (!mServerConnection.Update())
                {
                    mServerConnection.Disconnect();
                }
                else
                {
                    mServerConnection.DecodeIncoming(mIncomingMessages);
                }
            }
            else
            {
                mServerConnection.UpdateListner();
                // Both queues are emptied on a fresh connection, so messages queued before it are
                // not delivered.
                if (mServerConnection.Connected)
                {
                    // clear all inputs and outputs
                    mIncomingMessages.Clear();
                    mOutgoingMessages.Clear();
                }
            }
        }
    }
}
