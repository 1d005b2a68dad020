/*
 * Defines the frame format shared by every message and builds messages from raw bytes. Each frame
 * starts with an int total size, header included, and an int action code; subclasses append their
 * payload, with ints, floats and bools in BitConverter's machine byte order and strings as an int
 * byte count followed by UTF-8. DecodeMessage reads the header, picks a subclass by action, and
 * lets that subclass's Decode read the rest. On any failure it rewinds pos, so a caller can retry
 * after more bytes arrive. Encode checks space once for the whole frame, so every subclass must
 * keep mSize equal to what it writes.
 */
using System;

namespace RemoteBrain.Network.NetMessages
{
    public class NetMessage 
    {
        ///////////////////////////////////////
        // Types / Declaration
        public enum ENetAction
        {
            /// <summary>
            /// Each value is the int in a frame's second word, counted up from 0 in declaration
            /// order, so inserting or reordering entries changes the wire format.
            /// </summary>
            Handshake = 0,
            KeepAlive,
            AddGameObject,
            AddTrigger,
            UpdateTrigger,
            RemoveTrigger,
            Update,
            Remove,
            Trigger
        }

        public enum ENetGameObjectUpdateType
        {
            Parent = 0,
            Name,
            Active,
            Position,
            Rotation,
            Scale,
            RendererType,
            RendererEnabled,
            CastShadows,
            ReceiveShadows,
            BoundsMin,
            BoundsMax,
            CameraType,
            CameraEnbaled,
            FieldOfView,
            Near,
            Far,
        }

        ///////////////////////////////////////
        // members
        protected int               mSize;
        /// <summary>
        /// Together with mSize above, this forms the 8-byte header that Encode writes first.
        /// </summary>
        protected ENetAction        mNetAction;

        ///////////////////////////////////////
        // Construction / Destruction
        protected NetMessage()
        {
            // Header only: 4 bytes of size and 4 of action. Subclass constructors add their
            // payload to this.
            mSize	= 4 + 4;
        }

        ///////////////////////////////////////
        // Static
        public static int BaseSize
        {
            get {
                // This is the 4-byte size field alone; DecodeMessage still refuses fewer than 8
                // bytes.
                return 4;
            }
        }

        ///////////////////////////////////////
        // Properties
        public int Size {
            get {
                return mSize;
            }
        }

        ///////////////////////////////////////
        // Methods
        public static NetMessage DecodeMessage ( byte[] bytes, ref int pos, int totalSize )
        {
            // Rejects input shorter than a header, a negative pos, or a totalSize that claims more
            // bytes than remain in the array.
            if ( totalSize < 8 || pos < 0 || totalSize > bytes.Length - pos )
            {
                return null;
            }

            NetMessage          message         = null;

            int size            = BitConverter.ToInt32 ( bytes, pos );
            // A declared size below 8 or beyond the available bytes leaves message null and pos
            // untouched, so a partly received frame waits for more data.
            if ( size >= 8 && size <= totalSize )
            {
                int start = pos;
                int action = BitConverter.ToInt32 ( bytes, pos + 4 );
                ENetAction netAction = (ENetAction) action;
                switch( netAction )
                {
                case ENetAction.Handshake:
                    message = new NetHandshakeMessage();
                    break;
                case ENetAction.AddGameObject:
                    message = new NetAddGameObjectMessage();
                    break;
                case ENetAction.AddTrigger:
                    message = new NetAddTriggerMessage();
                    break;
                case ENetAction.UpdateTrigger:
                    message = new NetUpdateTriggerMessage();
                    break;
                case ENetAction.RemoveTrigger:
                    message = new NetRemoveTriggerMessage();
                    break;
                case ENetAction.Update:
                    message = new NetUpdateGameObjectMessage();
                    break;
                case ENetAction.Remove:
                    message = new NetRemoveGameObjectMessage();
                    break;
                case ENetAction.KeepAlive:
                    message = new NetKeepAliveMessage();
                    break;
                case ENetAction.Trigger:
                    message = new NetTriggerMessage();
                    break;
                // An unknown action code also returns null with pos unchanged.
                default:
                    return null;
                }

                bool result;
                // BitConverter throws ArgumentException-derived errors when a read runs past the
                // array end, and DecodeString throws on a bad length; both become a failed decode.
                try
                {
                    result = message.Decode( bytes, ref pos );
                }
                catch ( ArgumentException )
                {
                    result = false;
                }
                // Reads can stay inside the array yet run past the declared frame size, so the
                // consumed count is checked too. On success, pos sits just after the bytes that
                // Decode read.
                if ( result == false || pos - start > size )
                {
                    pos = start;
                    return null;
                }
            }

            return message;
        }

        /// <summary>
        /// Overwrites the size set by the constructor with the value from the wire.
        /// </summary>
        protected virtual bool Decode( byte[] bytes, ref int pos )
        {
            mSize           = DecodeInt ( bytes, ref pos );
            mNetAction      = (ENetAction) DecodeInt ( bytes, ref pos );

            return true;
        }
        public virtual bool Encode ( byte[] bytes, ref int pos ) 
        {
            // Checks that the whole frame fits before writing anything. On false, pos is
            // unchanged.
            if ( bytes.Length - pos < mSize )
            {
                return false;
            }

            EncodeInt ( bytes, ref pos, mSize );
            int action = (int)mNetAction;
            EncodeInt ( bytes, ref pos, action );

            return true;
        }

        protected static bool DecodeBool( byte[] bytes, ref int pos ) 
        {
            // Reads one byte: any nonzero value is true.
            bool result = BitConverter.ToBoolean ( bytes, pos );
            pos += 1;
            return result;
        }

        protected static void EncodeBool( byte[] bytes, ref int pos, bool value ) 
        {
            // BitConverter gives one byte for a bool, matching DecodeBool's 1-byte step.
            byte[] valueBytes = BitConverter.GetBytes ( value );
            Buffer.BlockCopy ( valueBytes, 0, bytes, pos, valueBytes.Length );
            pos += valueBytes.Length;
        }

        protected static int DecodeInt( byte[] bytes, ref int pos ) 
        {
            int result = BitConverter.ToInt32 ( bytes, pos );
            pos += 4;
            return result;
        }

        protected static void EncodeInt( byte[] bytes, ref int pos, int value ) 
        {
            byte[] valueBytes = BitConverter.GetBytes ( value );
            Buffer.BlockCopy ( valueBytes, 0, bytes, pos, valueBytes.Length );
            pos += valueBytes.Length;
        }

        protected static float DecodeFloat( byte[] bytes, ref int pos ) 
        {
            float result = BitConverter.ToSingle ( bytes, pos );
            pos += 4;
            return result;
        }

        protected static void EncodeFloat( byte[] bytes, ref int pos, float value ) 
        {
            byte[] valueBytes = BitConverter.GetBytes ( value );
            Buffer.BlockCopy ( valueBytes, 0, bytes, pos, valueBytes.Length );
            pos += valueBytes.Length;
        }

        protected static string DecodeString( byte[] bytes, ref int pos ) 
        {
            int length = DecodeInt ( bytes, ref pos );
            // A negative length, or one beyond the array end, throws ArgumentOutOfRangeException,
            // which DecodeMessage catches as a failed decode.
            if ( length < 0 || length > bytes.Length - pos )
            {
                throw new ArgumentOutOfRangeException( "length" );
            }
            string result = System.Text.Encoding.UTF8.GetString( bytes, pos, length );
            pos += length;
            return result;
        }

        protected static int StringSize( string value ) 
        {
            // Returns the UTF-8 byte count without the 4-byte prefix, which callers add
            // themselves; for example, "é" counts as 2.
            int length = System.Text.Encoding.UTF8.GetByteCount( value );
            return length;

        }

        protected static void EncodeString( byte[] bytes, ref int pos, string value ) 
        {
            byte[] valueBytes = System.Text.Encoding.UTF8.GetBytes ( value );
            // The length prefix is written before the string bytes, the order DecodeString
            // expects.
            EncodeInt ( bytes, ref pos, valueBytes.Length );
            Buffer.BlockCopy ( valueBytes, 0, bytes, pos, valueBytes.Length );
            pos += valueBytes.Length;
        }
    }
}
