namespace RemoteBrain.Network.NetMessages
{
    /// <summary>
    /// Carries one int trigger ID, which is set only by Decode and read through the id property.
    /// </summary>
    public class NetTriggerMessage : NetMessage
    {
        ///////////////////////////////////////
        // members
        private int         mID;

        ///////////////////////////////////////
        // Construction / Destruction
        public NetTriggerMessage() : base()
        {
            // Used by DecodeMessage. The header-only size is replaced by the wire value in base
            // Decode.
            mSize		+= 0;
            mNetAction	= ENetAction.Trigger;
        }

        ///////////////////////////////////////
        // Properties
        public int id {
            get {
                return mID;
            }
        }

        ///////////////////////////////////////
        // Methods
        protected override bool Decode ( byte[] bytes, ref int pos )
        {
            if ( base.Decode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // The single payload int follows the header.
            mID                     = DecodeInt ( bytes, ref pos );

            return true;
        }
        public override bool Encode ( byte[] bytes, ref int pos )
        {
            if ( base.Encode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // Written directly after the 8-byte header.
            EncodeInt ( bytes, ref pos, mID );

            return true;
        }
    }
}
