/*
 * Removes a scene object by instance id: a 12-byte frame made of the header and one int.
 */
using UnityEngine;

namespace RemoteBrain.Network.NetMessages
{
    public class NetRemoveGameObjectMessage : NetMessage
    {
        ///////////////////////////////////////
        // members
        private int         mInstanceID;

        ///////////////////////////////////////
        // Construction / Destruction
        public NetRemoveGameObjectMessage() : base()
        {
            // Both constructors count the 4-byte id, so the default instance also has the full
            // 12-byte size.
            mSize		+= 4;
            mNetAction	= ENetAction.Remove;
        }
        public NetRemoveGameObjectMessage( int instanceID ) : base()
        {
            mSize		+= 4;
            mNetAction	= ENetAction.Remove;
            mInstanceID = instanceID;
        }

        ///////////////////////////////////////
        // Methods
        protected override bool Decode ( byte[] bytes, ref int pos )
        {
            if ( base.Decode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // The only payload field is the instance id, read just after the header.
            mInstanceID             = DecodeInt ( bytes, ref pos );

            return true;
        }
        public override bool Encode ( byte[] bytes, ref int pos )
        {
            if ( base.Encode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // Written after the header; mSize already covers these 4 bytes.
            EncodeInt ( bytes, ref pos, mInstanceID );

            return true;
        }
    }
}
