/*
 * Removes a trigger by int ID: the header followed by one int.
 */
namespace RemoteBrain.Network.NetMessages
{
    public class NetRemoveTriggerMessage : NetMessage
    {
        ///////////////////////////////////////
        // members
        private int         mID;

        ///////////////////////////////////////
        // Construction / Destruction
        public NetRemoveTriggerMessage() : base()
        {
            // Used by DecodeMessage. The header-only size is replaced by the wire value in base
            // Decode.
            mSize		+= 0;
            mNetAction	= ENetAction.RemoveTrigger;
        }
        public NetRemoveTriggerMessage( int id ) : base()
        {
            // Header plus the 4-byte ID, 12 bytes.
            mSize		+= 4;
            mNetAction	= ENetAction.RemoveTrigger;
            mID         = id;
        }

        ///////////////////////////////////////
        // Methods
        protected override bool Decode ( byte[] bytes, ref int pos )
        {
            if ( base.Decode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // The ID is read directly after the header.
            mID                     = DecodeInt ( bytes, ref pos );

            return true;
        }
        public override bool Encode ( byte[] bytes, ref int pos )
        {
            if ( base.Encode ( bytes, ref pos ) == false )
            {
                return false;
            }

            EncodeInt ( bytes, ref pos, mID );
            return true;
        }
    }
}
