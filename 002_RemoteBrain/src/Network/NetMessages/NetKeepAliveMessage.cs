/*
 * A header-only 8-byte frame with no payload.
 */
namespace RemoteBrain.Network.NetMessages
{
    public class NetKeepAliveMessage : NetMessage
    {
        public NetKeepAliveMessage() : base()
        {
            mNetAction	= ENetAction.KeepAlive;
        }
    }
}
