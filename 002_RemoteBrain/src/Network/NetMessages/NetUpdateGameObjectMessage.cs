/*
 * Carries one property change for an existing object, named by an instance ID, across the network.
 * The parameterised constructor stores the change kind and its value and adds the bytes it needs
 * to mSize. Encode writes the base fields, the instance ID, the update type as an int and then the
 * value. Decode reads them back in that same order and rebuilds the value as an int, string, bool,
 * float or Vector3, chosen by the type. The size switch, Encode and Decode group the types the
 * same way and must keep doing so, or the reader falls out of step with the writer.
 */
using System;
using UnityEngine;

namespace RemoteBrain.Network.NetMessages
{
    /// <summary>
    /// Update specified object class without creating a clone.
    /// </summary>
    public class NetUpdateGameObjectMessage : NetMessage
    {
        private int mInstanceID;
        private ENetGameObjectUpdateType mUpdateType;
        /// <summary>
        /// Boxed value whose runtime type follows mUpdateType: int for Parent, RendererType and
        /// CameraType, string for Name, bool for the enable and shadow flags, float for
        /// FieldOfView, Near and Far, and Vector3 for the transform and bounds types.
        /// </summary>
        private System.Object mNewValue;

        /// <summary>
        /// Used before Decode: only the action is set, and the other fields are filled when the
        /// bytes are read.
        /// </summary>
        public NetUpdateGameObjectMessage()
            : base()
        {
            mNetAction = ENetAction.Update;
        }

        /// <summary>
        /// There is no explicit base call, but C# still runs the parameterless base constructor
        /// first, so mSize already holds the base size before these additions. For a Position
        /// update this adds 8 + 3 * 4 = 20 bytes.
        /// </summary>
        public NetUpdateGameObjectMessage(int instanceID, ENetGameObjectUpdateType updateType, System.Object newValue)
        {
            // next unity id
            mSize += 8;

            // specific messages
            switch (updateType)
            {
                case ENetGameObjectUpdateType.Parent:
                case ENetGameObjectUpdateType.RendererType:
                case ENetGameObjectUpdateType.CameraType:
                    mSize += 4;
                    break;

                case ENetGameObjectUpdateType.Name:
                    // The cast throws InvalidCastException if newValue is not a string.
                    string newName = (string)newValue;
                    // The extra 4 bytes sit on top of StringSize, the same pattern the trigger
                    // message marks as string length.
                    mSize += 4 + StringSize(newName);
                    break;

                case ENetGameObjectUpdateType.Active:
                case ENetGameObjectUpdateType.RendererEnabled:
                case ENetGameObjectUpdateType.CastShadows:
                case ENetGameObjectUpdateType.ReceiveShadows:
                case ENetGameObjectUpdateType.CameraEnbaled:
                    // Each of these flags takes one byte.
                    mSize += 1;
                    break;

                case ENetGameObjectUpdateType.FieldOfView:
                case ENetGameObjectUpdateType.Near:
                case ENetGameObjectUpdateType.Far:
                    mSize += 4;
                    break;

                case ENetGameObjectUpdateType.Position:
                // Rotation travels as a Vector3 of three floats, not as a four-component value.
                case ENetGameObjectUpdateType.Rotation:
                case ENetGameObjectUpdateType.Scale:
                case ENetGameObjectUpdateType.BoundsMin:
                case ENetGameObjectUpdateType.BoundsMax:
                    // x, y, z
                    mSize += 3 * (sizeof(float));
                    break;
            }

            mNetAction = ENetAction.Update;
            mInstanceID = instanceID;
            mUpdateType = updateType;
            mNewValue = newValue;
        }

        public int InstanceID
        {
            get { return mInstanceID; }
        }

        public ENetGameObjectUpdateType UpdateType
        {
            get { return mUpdateType; }
        }

        public System.Object NewValue
        {
            get { return mNewValue; }
        }

        /// <summary>
        /// An update type outside every branch reads no value, leaves mNewValue as it was and still
        /// returns true.
        /// </summary>
        protected override bool Decode(byte[] bytes, ref int pos)
        {
            // If the base header fails, nothing of this message is read.
            if (!base.Decode(bytes, ref pos))
            {
                return false;
            }

            // decode unity stuff
            mInstanceID = DecodeInt(bytes, ref pos);

            // now check value types
            mUpdateType = (ENetGameObjectUpdateType)DecodeInt(bytes, ref pos);

            // decode the net message based on the value stored
            if (mUpdateType == ENetGameObjectUpdateType.Parent ||
                mUpdateType == ENetGameObjectUpdateType.RendererType ||
                mUpdateType == ENetGameObjectUpdateType.CameraType)
            {
                // Stored as a boxed int, which matches the unboxing cast in Encode.
                mNewValue = DecodeInt(bytes, ref pos);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.Name)
            {
                mNewValue = DecodeString(bytes, ref pos);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.Active ||
                mUpdateType == ENetGameObjectUpdateType.RendererEnabled ||
                mUpdateType == ENetGameObjectUpdateType.CastShadows ||
                mUpdateType == ENetGameObjectUpdateType.ReceiveShadows ||
                mUpdateType == ENetGameObjectUpdateType.CameraEnbaled)
            {
                mNewValue = DecodeBool(bytes, ref pos);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.FieldOfView ||
                mUpdateType == ENetGameObjectUpdateType.Near ||
                mUpdateType == ENetGameObjectUpdateType.Far)
            {
                mNewValue = DecodeFloat(bytes, ref pos);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.Position ||
                mUpdateType == ENetGameObjectUpdateType.Rotation ||
                mUpdateType == ENetGameObjectUpdateType.Scale ||
                mUpdateType == ENetGameObjectUpdateType.BoundsMin ||
                mUpdateType == ENetGameObjectUpdateType.BoundsMax)
            {
                // C# evaluates arguments left to right, so the three reads fill x, y and z in the
                // order Encode wrote them.
                mNewValue = new Vector3(DecodeFloat(bytes, ref pos), DecodeFloat(bytes, ref pos), DecodeFloat(bytes, ref pos));
            }

            // success
            return true;
        }

        /// <summary>
        /// Writes in the order Decode reads: base fields, instance ID, update type, then the value.
        /// </summary>
        public override bool Encode(byte[] bytes, ref int pos)
        {
            if (!base.Encode(bytes, ref pos))
            {
                return false;
            }

            // encode rest of unity stuff
            EncodeInt(bytes, ref pos, mInstanceID);

            // encode our type
            int type = (int)mUpdateType;
            EncodeInt(bytes, ref pos, type);

            // encode value based on the type
            if (mUpdateType == ENetGameObjectUpdateType.Parent ||
                mUpdateType == ENetGameObjectUpdateType.RendererType ||
                mUpdateType == ENetGameObjectUpdateType.CameraType)
            {
                // Unboxing needs a boxed int exactly, so a boxed long or float stored for these
                // types throws InvalidCastException.
                int v = (int)mNewValue;
                EncodeInt(bytes, ref pos, v);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.Name)
            {
                string v = (string)mNewValue;
                EncodeString(bytes, ref pos, v);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.Active ||
                mUpdateType == ENetGameObjectUpdateType.RendererEnabled ||
                mUpdateType == ENetGameObjectUpdateType.CastShadows ||
                mUpdateType == ENetGameObjectUpdateType.ReceiveShadows ||
                mUpdateType == ENetGameObjectUpdateType.CameraEnbaled)
            {
                bool v = (bool)mNewValue;
                EncodeBool(bytes, ref pos, v);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.FieldOfView ||
                mUpdateType == ENetGameObjectUpdateType.Near ||
                mUpdateType == ENetGameObjectUpdateType.Far)
            {
                float f = (float)mNewValue;
                EncodeFloat(bytes, ref pos, f);
            }
            else if (mUpdateType == ENetGameObjectUpdateType.Position ||
                mUpdateType == ENetGameObjectUpdateType.Rotation ||
                mUpdateType == ENetGameObjectUpdateType.Scale ||
                mUpdateType == ENetGameObjectUpdateType.BoundsMin ||
                mUpdateType == ENetGameObjectUpdateType.BoundsMax)
            {
                // Vector3 is a struct, so this unboxes a copy of the stored value.
                Vector3 v = (Vector3)mNewValue;
                EncodeFloat(bytes, ref pos, v.x);
                EncodeFloat(bytes, ref pos, v.y);
                EncodeFloat(bytes, ref pos, v.z);
            }

            // success
            return true;
        }
    }
}
