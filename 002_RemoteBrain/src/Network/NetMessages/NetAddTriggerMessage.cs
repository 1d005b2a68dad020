/*
 * Carries a trigger's name, as a length-prefixed UTF-8 string, followed by its int ID after the
 * 8-byte header.
 */
using UnityEngine;

namespace RemoteBrain.Network.NetMessages
{
    public class NetAddTriggerMessage : NetMessage
    {
        ///////////////////////////////////////
        // members
        private string      mName;
        private int         mID;

        ///////////////////////////////////////
        // Construction / Destruction
        public NetAddTriggerMessage() : base()
        {
            // Used by DecodeMessage. The header-only size is replaced by the wire value in base
            // Decode.
            mSize		+= 0;
            mNetAction	= ENetAction.AddTrigger;
        }
        public NetAddTriggerMessage( string name, int id ) : base()
        {
            // Example: the name "Door" gives 8 + 4 + 4 + 4 = 20 bytes.
            mSize		+= 4 + NetMessage.StringSize( name ) // Name
                        +  4; // ID
            mNetAction	= ENetAction.AddTrigger;
            mName       = name;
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

            // The name comes first, then the ID, matching the order in Encode.
            mName			        = DecodeString( bytes, ref pos );
            mID                     = DecodeInt ( bytes, ref pos );

            return true;
        }
        public override bool Encode ( byte[] bytes, ref int pos )
        {
            // Nothing is written unless the whole mSize fits in the remaining buffer.
            if ( base.Encode ( bytes, ref pos ) == false )
            {
                return false;
            }

            EncodeString( bytes, ref pos, mName );
            EncodeInt ( bytes, ref pos, mID );
            return true;
        }
    }
}
