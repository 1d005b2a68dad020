/*
 * Sends a name and an integer ID with the UpdateTrigger action. The sizing constructor, Encode and
 * Decode all put the string before the int, and the two must stay in that order.
 */
namespace RemoteBrain.Network.NetMessages
{
    public class NetUpdateTriggerMessage : NetMessage
    {
        private string mName;
        private int mID;

        public NetUpdateTriggerMessage()
            : base()
        {
            mNetAction = ENetAction.UpdateTrigger;
        }

        /// <summary>
        /// The base constructor still runs first, so the 4-byte ID, 4 more bytes and
        /// StringSize(name) are added to the base size.
        /// </summary>
        public NetUpdateTriggerMessage(string name, int id)
        {
            // string length, id length
            mSize += 8 + StringSize(name);

            mNetAction = ENetAction.UpdateTrigger;
            mName = name;
            mID = id;
        }

        protected override bool Decode(byte[] bytes, ref int pos)
        {
            if (!base.Decode(bytes, ref pos))
            {
                return false;
            }

            mName = DecodeString(bytes, ref pos);
            mID = DecodeInt(bytes, ref pos);

            // success
            return true;
        }

        public override bool Encode(byte[] bytes, ref int pos)
        {
            if (!base.Encode(bytes, ref pos))
            {
                return false;
            }

            EncodeString(bytes, ref pos, mName);
            EncodeInt(bytes, ref pos, mID);

            // success
            return true;
        }
    }
}
