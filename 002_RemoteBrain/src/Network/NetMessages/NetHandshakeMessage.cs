/*
 * Carries a major and a minor version as two ints after the header. Connection sends one with 1
 * and 0, and on receipt checks only the frame's type.
 */
namespace RemoteBrain.Network.NetMessages
{
    public class NetHandshakeMessage : NetMessage
    {
        ///////////////////////////////////////
        // members
        private int         mVersionMajor       = -1;
        /// <summary>
        /// With mVersionMajor above, these start at -1 and stay -1 unless set by the constructor or
        /// by Decode.
        /// </summary>
        private int         mVersionMinor       = -1;

        ///////////////////////////////////////
        // Construction / Destruction
        public NetHandshakeMessage() : base()
        {
            // Used by DecodeMessage. The header-only size is replaced by the wire value in base
            // Decode.
            mSize		+= 0;
            mNetAction	= ENetAction.Handshake;
        }
        public NetHandshakeMessage( int versionMajor, int versionMinor ) : base()
        {
            // Two 4-byte ints on top of the header, 16 bytes in total.
            mSize		+= 4 + 4;
            mNetAction	= ENetAction.Handshake;

            mVersionMajor   = versionMajor;
            mVersionMinor   = versionMinor;
        }

        ///////////////////////////////////////
        // Methods
        protected override bool Decode ( byte[] bytes, ref int pos )
        {
            if ( base.Decode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // The major version is read first, then the minor.
            mVersionMajor           = DecodeInt ( bytes, ref pos );
            mVersionMinor           = DecodeInt ( bytes, ref pos );

            return true;
        }
        public override bool Encode ( byte[] bytes, ref int pos )
        {
            if ( base.Encode ( bytes, ref pos ) == false )
            {
                return false;
            }
            EncodeInt ( bytes, ref pos, mVersionMajor );
            EncodeInt ( bytes, ref pos, mVersionMinor );
            return true;
        }
    }
}
