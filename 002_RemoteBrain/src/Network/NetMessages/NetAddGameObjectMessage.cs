/*
 * Carries the creation data of one scene object: its own and its parent's instance ids, its name,
 * an enabled flag, position, rotation and scale, plus an optional renderer block and an optional
 * camera block. Each populating constructor adds to the 8-byte header exactly the bytes Encode
 * will write, so the base Encode's single space check covers the whole frame. A block is counted
 * and written only when its int (mRenderer or mCamera) is positive. Decode reads the same fields
 * in the same order as Encode and substitutes fixed values for an absent block.
 */
using UnityEngine;

namespace RemoteBrain.Network.NetMessages
{
    public class NetAddGameObjectMessage : NetMessage
    {
        ///////////////////////////////////////
        // members
        private int         mInstanceID;
        /// <summary>
        /// With mInstanceID above, written as two plain ints: the instance id first, then the
        /// parent's.
        /// </summary>
        private int         mParentInstanceID;
        private string      mName;
        private bool        mEnabled;
        /// <summary>
        /// Position, rotation and scale are each three floats, 36 bytes together.
        /// </summary>
        private Vector3     mPosition;
        private Vector3     mRotate;
        private Vector3     mScale;
        // Renderer data
        private int         mRenderer;
        /// <summary>
        /// Like mRenderer above, these fields are on the wire only when mRenderer is positive.
        /// </summary>
        private bool        mRendererEnabled;
        private bool        mCastShadows;
        private bool        mReciveShadows;
        private Vector3     mBoundsMin;
        private Vector3     mBoundsMax;
        // Camera data
        private int         mCamera;
        /// <summary>
        /// Like mCamera above, these fields are on the wire only when mCamera is positive.
        /// </summary>
        private bool        mCameraEnabled;
        private float       mFieldOfView;
        private float       mNear;
        private float       mFar;

        ///////////////////////////////////////
        // Construction / Destruction
        public NetAddGameObjectMessage() : base()
        {
            // Used by DecodeMessage. mSize stays at the 8-byte header until Decode replaces it
            // with the size read from the frame.
            mNetAction	= ENetAction.AddGameObject;
        }
        public NetAddGameObjectMessage( int instanceID, int parentInstanceID, string name, bool enabled, Vector3 position, Vector3 rotate, Vector3 scale ) : base()
        {
            // Worked size for the name "Cube" (4 UTF-8 bytes) with no renderer or camera: 8 + 4 +
            // 4 + (4 + 4) + 1 + 36 + 4 + 4 = 69 bytes.
            mSize		+= 4 // ParentInstanceID
                        +  4 // InstanceID
                        +  4 + NetMessage.StringSize( name ) // Name
                        +  1 // enabled
                        + 36 // transform data
                        +  4 // renderer
                        +  4; // camera

            mNetAction          = ENetAction.AddGameObject;
            mInstanceID         = instanceID;
            mParentInstanceID   = parentInstanceID;
            mName               = name;
            mEnabled            = enabled;
            mPosition           = position;
            mRotate             = rotate;
            mScale              = scale;
            // Both ints are 0, so only the two 4-byte zeros are written for these blocks.
            mRenderer           = 0;
            mCamera             = 0;
        }
        public NetAddGameObjectMessage( int instanceID, int parentInstanceID, string name, bool enabled, Vector3 position, Vector3 rotate, Vector3 scale, 
                                        int renderer, bool rendererEnabled, bool castShadows, bool reciveShadows, Vector3 boundMin, Vector3 boundMax ) : base()
        {
            mSize		+= 4 // ParentInstanceID
                        + 4 // InstanceID
                        + 4 + NetMessage.StringSize( name ) // Name
                        + 1 // enabled
                        + 36 // transform data
                        + 4 // renderer
                        + 4; // camera
            // A positive renderer adds 27 bytes: three one-byte bools and six floats. The "Cube"
            // example becomes 96. For 0 or a negative value, the flags and bounds are stored but
            // never encoded.
            if (renderer > 0)
            {
                mSize   +=  3 // enabled, castShadows, reciveShadows
                        +  24; // bounds
            }

            mNetAction          = ENetAction.AddGameObject;
            mInstanceID         = instanceID;
            mParentInstanceID   = parentInstanceID;
            mName               = name;
            mEnabled            = enabled;
            mPosition           = position;
            mRotate             = rotate;
            mScale              = scale;
            mRenderer           = renderer;
            mRendererEnabled    = rendererEnabled;
            mCastShadows        = castShadows;
            mReciveShadows      = reciveShadows;
            mBoundsMin          = boundMin;
            mBoundsMax          = boundMax;
            // Camera 0 means no camera block is counted or written.
            mCamera             = 0;
        }
        public NetAddGameObjectMessage( int instanceID, int parentInstanceID, string name, bool enabled, Vector3 position, Vector3 rotate, Vector3 scale, 
                                        int camera, bool cameraEnabled, float fieldOfView, float near, float far) : base()
        {
            mSize		+= 4 // ParentInstanceID
                        + 4 // InstanceID
                        + 4 + NetMessage.StringSize( name ) // Name
                        + 1 // enabled
                        + 36 // transform data
                        + 4 // renderer
                        + 4; // camera
            // A positive camera adds 13 bytes: one bool and three floats, giving 82 for the "Cube"
            // example.
            if (camera > 0)
            {
                mSize   +=  1 // cameraEnabled
                        +  4 // fieldOfView
                        +  4 // near
                        +  4; // far
            }

            mNetAction          = ENetAction.AddGameObject;
            mInstanceID         = instanceID;
            mParentInstanceID   = parentInstanceID;
            mName               = name;
            mEnabled            = enabled;
            mPosition           = position;
            mRotate             = rotate;
            mScale              = scale;
            // Renderer 0 means no renderer block is counted or written.
            mRenderer           = 0;
            mCamera             = camera;
            mCameraEnabled      = cameraEnabled;
            mFieldOfView        = fieldOfView;
            mNear               = near;
            mFar                = far;
        }
        public NetAddGameObjectMessage( int instanceID, int parentInstanceID, string name, bool enabled, Vector3 position, Vector3 rotate, Vector3 scale, 
                                        int renderer, bool rendererEnabled, bool castShadows, bool reciveShadows, Vector3 boundMin, Vector3 boundMax,
                                        int camera, bool cameraEnabled, float fieldOfView, float near, float far ) : base()
        {
            mSize		+= 4 // ParentInstanceID
                        + 4 // InstanceID
                        + 4 + NetMessage.StringSize( name ) // Name
                        + 1 // enabled
                        + 36 // transform data
                        + 4 // renderer
                        + 4; // camera
            // The two blocks are independent. With both present, the "Cube" frame is 69 + 27 + 13
            // = 109 bytes.
            if (renderer > 0)
            {
                mSize   +=  3 // enabled, castShadows, reciveShadows
                        +  24; // bounds
            }
            if (camera > 0)
            {
                mSize   +=  1 // cameraEnabled
                        +  4 // fieldOfView
                        +  4 // near
                        +  4; // far
            }

            mNetAction          = ENetAction.AddGameObject;
            mInstanceID         = instanceID;
            mParentInstanceID   = parentInstanceID;
            mName               = name;
            mEnabled            = enabled;
            mPosition           = position;
            mRotate             = rotate;
            mScale              = scale;
            mRenderer           = renderer;
            mRendererEnabled    = rendererEnabled;
            mCastShadows        = castShadows;
            mReciveShadows      = reciveShadows;
            mBoundsMin          = boundMin;
            mBoundsMax          = boundMax;
            mCamera             = camera;
            mCameraEnabled      = cameraEnabled;
            mFieldOfView        = fieldOfView;
            mNear               = near;
            mFar                = far;
        }

        ///////////////////////////////////////
        // Methods
        protected override bool Decode ( byte[] bytes, ref int pos )
        {
            // The base reads the 8-byte header and sets mSize from the wire.
            if ( base.Decode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // The read order must match Encode field for field, since no tags or offsets are on
            // the wire.
            mInstanceID             = DecodeInt ( bytes, ref pos );
            mParentInstanceID       = DecodeInt ( bytes, ref pos );
            mName			        = DecodeString( bytes, ref pos );
            mEnabled                = DecodeBool ( bytes, ref pos );
            mPosition.x             = DecodeFloat( bytes, ref pos );
            mPosition.y             = DecodeFloat( bytes, ref pos );
            mPosition.z             = DecodeFloat( bytes, ref pos );
            mRotate.x               = DecodeFloat( bytes, ref pos );
            mRotate.y               = DecodeFloat( bytes, ref pos );
            mRotate.z               = DecodeFloat( bytes, ref pos );
            mScale.x                = DecodeFloat( bytes, ref pos );
            mScale.y                = DecodeFloat( bytes, ref pos );
            mScale.z                = DecodeFloat( bytes, ref pos );
            mRenderer               = DecodeInt ( bytes, ref pos );
            // The renderer block is present only when the id just read is positive, the same test
            // Encode uses.
            if (mRenderer > 0)
            {
                mRendererEnabled    = DecodeBool ( bytes, ref pos );
                mCastShadows        = DecodeBool ( bytes, ref pos );
                mReciveShadows      = DecodeBool ( bytes, ref pos );
                mBoundsMin.x        = DecodeFloat( bytes, ref pos );
                mBoundsMin.y        = DecodeFloat( bytes, ref pos );
                mBoundsMin.z        = DecodeFloat( bytes, ref pos );
                mBoundsMax.x        = DecodeFloat( bytes, ref pos );
                mBoundsMax.y        = DecodeFloat( bytes, ref pos );
                mBoundsMax.z        = DecodeFloat( bytes, ref pos );
            }
            else
            {
                // With no renderer block, all three flags read as true. The bounds are not set and
                // keep their zero default in a freshly created message.
                mRendererEnabled    = true;
                mCastShadows        = true;
                mReciveShadows      = true;
            }
            mCamera                 = DecodeInt ( bytes, ref pos );
            // The camera block follows the same rule as the renderer block.
            if (mCamera > 0)
            {
                mCameraEnabled      = DecodeBool ( bytes, ref pos );
                mFieldOfView        = DecodeFloat( bytes, ref pos );
                mNear               = DecodeFloat( bytes, ref pos );
                mFar                = DecodeFloat( bytes, ref pos );
            }
            else
            {
                // With no camera block, these fixed values are used.
                mCameraEnabled      = true;
                mFieldOfView        = 60;
                mNear               = 0.3f;
                mFar                = 1000.0f;
            }

            return true;
        }
        public override bool Encode ( byte[] bytes, ref int pos )
        {
            // The base checks that all mSize bytes fit before writing anything. On false, pos is
            // unchanged and EncodeOutgoing leaves this message queued.
            if ( base.Encode ( bytes, ref pos ) == false )
            {
                return false;
            }

            // These writes do no bounds checks of their own, so mSize must equal the bytes written
            // below.
            EncodeInt ( bytes, ref pos, mInstanceID );
            EncodeInt ( bytes, ref pos, mParentInstanceID );
            EncodeString( bytes, ref pos, mName );
            EncodeBool ( bytes, ref pos, mEnabled );
            EncodeFloat( bytes, ref pos, mPosition.x );
            EncodeFloat( bytes, ref pos, mPosition.y );
            EncodeFloat( bytes, ref pos, mPosition.z );
            EncodeFloat( bytes, ref pos, mRotate.x );
            EncodeFloat( bytes, ref pos, mRotate.y );
            EncodeFloat( bytes, ref pos, mRotate.z );
            EncodeFloat( bytes, ref pos, mScale.x );
            EncodeFloat( bytes, ref pos, mScale.y );
            EncodeFloat( bytes, ref pos, mScale.z );
            EncodeInt ( bytes, ref pos, mRenderer );
            // Written only when positive, matching both the size added in the constructors and the
            // test in Decode.
            if (mRenderer > 0)
            {
                EncodeBool ( bytes, ref pos, mRendererEnabled );
                EncodeBool ( bytes, ref pos, mCastShadows );
                EncodeBool ( bytes, ref pos, mReciveShadows );
                EncodeFloat( bytes, ref pos, mBoundsMin.x );
                EncodeFloat( bytes, ref pos, mBoundsMin.y );
                EncodeFloat( bytes, ref pos, mBoundsMin.z );
                EncodeFloat( bytes, ref pos, mBoundsMax.x );
                EncodeFloat( bytes, ref pos, mBoundsMax.y );
                EncodeFloat( bytes, ref pos, mBoundsMax.z );
            }
            EncodeInt ( bytes, ref pos, mCamera );
            // The camera block is written only when mCamera is positive, in the same order Decode
            // reads it.
            if (mCamera > 0)
            {
                EncodeBool ( bytes, ref pos, mCameraEnabled );
                EncodeFloat( bytes, ref pos, mFieldOfView );
                EncodeFloat( bytes, ref pos, mNear );
                EncodeFloat( bytes, ref pos, mFar );
            }

            return true;
        }
    }
}
