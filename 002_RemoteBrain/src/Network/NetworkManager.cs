/*
 * Keeps two in-process queues: SendMessage appends outgoing messages, and ReciveMessage hands out
 * incoming ones oldest first. A subclass moves them to and from a connection.
 */
using System.Collections.Generic;
using RemoteBrain.Network.NetMessages;

namespace RemoteBrain.Network
{
    public class NetworkManager
    {
        protected List<NetMessage> mIncomingMessages;
        protected List<NetMessage> mOutgoingMessages;

        public NetworkManager()
        {
            mIncomingMessages = new List<NetMessage>();
            mOutgoingMessages = new List<NetMessage>();
        }

        public void SendMessage(NetMessage newMessage)
        {
            mOutgoingMessages.Add(newMessage);
        }

        /// <summary>
        /// Returns null when nothing is waiting, so callers poll until they get null.
        /// </summary>
        public NetMessage ReciveMessage()
        {
            if (mIncomingMessages.Count > 0)
            {
                NetMessage existingMessage = mIncomingMessages[0];
                mIncomingMessages.RemoveAt(0);
                return existingMessage;
            }
            return null;
        }
    }
}
