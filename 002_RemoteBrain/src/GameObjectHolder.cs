/*
 * Keeps a mirror of one GameObject's transform, renderer and camera state, with a dirty flag per
 * value, so changes can flow both ways between the live object and the mirror. Init snapshots
 * every value from the object and marks it all dirty. Property setters change a mirrored value and
 * mark it dirty. Sync compares each mirrored value with the live object: when they differ, a dirty
 * value is written onto the object and its flag cleared, while a clean value is refreshed from the
 * object and its flag set. Dirty reports any pending flag, Clear drops them all, and parent links
 * are resolved through a caller-supplied lookup by instance ID.
 */
using UnityEngine;
using System;
using System.Net.Sockets;
using System.Net.NetworkInformation;

namespace RemoteBrain {
    #region GameObjectHolder
    /// <summary>
    /// The GameObject is held weakly, so the mirror does not keep it alive; once it is gone, Init
    /// only clears the flags and Sync returns false without touching anything.
    /// </summary>
    public class GameObjectHolder {
        /// <summary>
        /// Resolves an instance ID, as stored in ParentInstanceID, to the holder for that object;
        /// Sync uses it to reparent the object. It may return null when no holder is known.
        /// </summary>
        public delegate GameObjectHolder FindGameObjectHolder(int instanceID);

        /// <summary>
        /// Chooses how Sync removes renderer components and whether bounds are tracked; the
        /// constructor always sets Local, and Remote is only reachable by changing this protected
        /// field.
        /// </summary>
        protected enum EHolderType {
            Local,
            Remote
        };

        /// <summary>
        /// Mesh, SkinnedMesh and Sprite are the renderer kinds Sync can add, remove and track;
        /// Other marks an unrecognised renderer that Sync leaves alone.
        /// </summary>
        public enum ERenderer {
            None,
            Mesh,
            SkinnedMesh,
            Sprite,
            Other
        };

        /// <summary>
        /// Only these three states are distinguished; a camera's enabled flag, field of view and
        /// clip planes are tracked only while this is not None.
        /// </summary>
        public enum ECamera {
            None,
            Perspective,
            Orthograpic
        };


        /// <summary>
        /// Local removes components with deferred Destroy and tracks bounds; Remote uses
        /// DestroyImmediate and skips bounds entirely.
        /// </summary>
        protected EHolderType mHolderType = EHolderType.Local;

        // GameObject instance
        private System.WeakReference mGORef; public GameObject gameObject { get{return mGORef.Target as GameObject;} }
        /// <summary>
        /// Copied from the object in Init only; stays 0 if Init ran after the object was gone.
        /// </summary>
        private int mInstanceID; public int InstanceID { get {return mInstanceID; } }

        // Transform info
        protected bool mParentDirty = false; public bool ParentDirty { get { return mParentDirty; } }
        /// <summary>
        /// 0 means no parent; any other value is the parent's instance ID and is resolved through
        /// FindGameObjectHolder in Sync.
        /// </summary>
        private int mParentInstanceID; public int ParentInstanceID { get { return mParentInstanceID; } set { mParentInstanceID = value; mParentDirty = true; } }

        private bool mNameDirty = false; public bool NameDirty { get { return mNameDirty; } }
        /// <summary>
        /// Each setter in this class follows the same pattern: it stores the value and marks it
        /// dirty, so the next Sync pushes it onto the GameObject instead of reading the object's
        /// value back.
        /// </summary>
        private string mName; public string Name { get { return mName; } set { mName = value; mNameDirty = true; } }

        private bool mEnableDirty = false; public bool EnableDirty { get { return mEnableDirty; } }
        private bool mEnabled; public bool Enabled { get { return mEnabled; } set { mEnabled = value; mEnableDirty = true; } }

        private bool mPositionDirty = false; public bool PositionDirty { get { return mPositionDirty; } }
        private Vector3 mPosition; public Vector3 Position { get { return mPosition; } set { mPosition = value; mPositionDirty = true; } }

        private bool mRotateDirty = false; public bool RotateDirty { get { return mRotateDirty; } }
        private Vector3 mRotate; public Vector3 Rotate { get { return mRotate; } set { mRotate = value; mRotateDirty = true; } }

        private bool mScaleDirty = false; public bool ScaleDirty { get { return mScaleDirty; } }
        private Vector3 mScale; public Vector3 Scale { get { return mScale; } set { mScale = value; mScaleDirty = true; } }

        // Renderer info
        private bool mRendererDirty = false; public bool RendererDirty { get { return mRendererDirty; } }
        private ERenderer mRenderer = ERenderer.None; public ERenderer Renderer { get { return mRenderer; } set { mRenderer = value; mRendererDirty = true; } }

        private bool mRendererEnabledDirty = false; public bool RendererEnabledDirty { get { return mRendererEnabledDirty; } }
        private bool mRendererEnabled; public bool RendererEnabled { get { return mRendererEnabled; } set { mRendererEnabled = value; mRendererEnabledDirty = true; } }

        private bool mCastShadowsDirty = false; public bool CastShadowsDirty { get { return mCastShadowsDirty; } }
        private bool mCastShadows; public bool CastShadows { get { return mCastShadows; } set { mCastShadows = value; mCastShadowsDirty = true; } }

        private bool mReceiveShadowsDirty = false; public bool ReceiveShadowsDirty { get { return mReceiveShadowsDirty; } }
        private bool mReceiveShadows; public bool ReceiveShadows { get { return mReceiveShadows; } set { mReceiveShadows = value; mReceiveShadowsDirty = true; } }

        /// <summary>
        /// Bounds are sent outward only: Sync never writes them onto the GameObject, it only
        /// refreshes them or clears their flags.
        /// </summary>
        public bool mBoundMinDirty = false; public bool boundMinDirty { get { return mBoundMinDirty; } }
        /// <summary>
        /// Meaning depends on the renderer kind: the mesh bounds minimum for Mesh, the local bounds
        /// minimum for SkinnedMesh, and for Sprite the texture width, texture height and
        /// texture-rect width per world unit in x, y and z.
        /// </summary>
        private Vector3 mBoundMin; public Vector3 boundMin { get { return mBoundMin; } set { mBoundMin = value; mBoundMinDirty = true; } }

        public bool mBoundMaxDirty = false; public bool boundMaxDirty { get { return mBoundMaxDirty; } }
        /// <summary>
        /// Mesh bounds maximum for Mesh, local bounds maximum for SkinnedMesh, and for Sprite the
        /// pivot's position within the sprite bounds as fractions in x and y, with z left at 0.
        /// </summary>
        private Vector3 mBoundMax; public Vector3 boundMax { get { return mBoundMax; } set { mBoundMax = value; mBoundMaxDirty = true; } }

        // Camaera info
        private bool mCameraDirty = false; public bool cameraDirty { get { return mCameraDirty; } }
        private ECamera mCamera = ECamera.None; public ECamera camera { get { return mCamera; } set { mCamera = value; mCameraDirty = true; } }

        private bool mCameraEnabledDirty = false; public bool cameraEnabledDirty { get { return mCameraEnabledDirty; } }
        private bool mCameraEnabled = false; public bool cameraEnabled { get { return mCameraEnabled; } set { mCameraEnabled = value; mCameraEnabledDirty = true; } }

        private bool mFieldOfViewDirty = false; public bool fieldOfViewDirty { get { return mFieldOfViewDirty; } }
        /// <summary>
        /// Holds the orthographic size instead of the field of view when the camera is
        /// orthographic.
        /// </summary>
        private float mFieldOfView = 0f; public float fieldOfView { get { return mFieldOfView; } set { mFieldOfView = value; mFieldOfViewDirty = true; } }

        private bool mNearDirty = false; public bool nearDirty { get { return mNearDirty; } }
        private float mNear = 0f; public float near { get { return mNear; } set { mNear = value; mNearDirty = true; } }

        private bool mFarDirty = false; public bool farDirty { get { return mFarDirty; } }
        private float mFar = 0f; public float far { get { return mFar; } set { mFar = value; mFarDirty = true; } }




        /// <summary>
        /// True while any value has a change that has not yet been consumed; a flag set when Sync
        /// reads a change from the object stays set until Clear or a later write clears it.
        /// </summary>
        public bool Dirty {
            get {
                return mParentDirty
                    || mNameDirty
                    || mEnableDirty
                    || mPositionDirty
                    || mRotateDirty
                    || mScaleDirty
                    || mRendererDirty
                    || mRendererEnabledDirty
                    || mCastShadowsDirty
                    || mReceiveShadowsDirty
                    || mBoundMinDirty
                    || mBoundMaxDirty
                    || mCameraDirty
                    || mCameraEnabledDirty
                    || mFieldOfViewDirty
                    || mNearDirty
                    || mFarDirty;
            }
        }

        /// <summary>
        /// Only stores a weak reference; no values are read until Init is called.
        /// </summary>
        public GameObjectHolder(GameObject go) {
            mHolderType = EHolderType.Local;

            // trackResurrection false: the reference turns null as soon as the object is
            // collected.
            mGORef = new System.WeakReference(go, false);
        }

        /// <summary>
        /// Takes a full snapshot of the object and marks every value dirty, so the first consumer
        /// of Dirty sees the complete state.
        /// </summary>
        public void Init() {
            GameObject go = mGORef.Target as GameObject;
            // Unity's overloaded equality also treats a destroyed object as null, so this covers
            // both a collected reference and a destroyed GameObject.
            if (go == null) {
                Clear();
                return;
            }

            // Instance ID
            mInstanceID = go.GetInstanceID();

            // Transform info
            mParentDirty = true;
            // Root objects are recorded as 0, the same sentinel Sync uses for "no parent".
            mParentInstanceID = (go.transform.parent == null) ? 0 : go.transform.parent.gameObject.GetInstanceID();

            mNameDirty = true;
            mName = go.name;

            mEnableDirty = true;
            mEnabled = go.activeSelf;

            mPositionDirty = true;
            mPosition = go.transform.localPosition;

            mRotateDirty = true;
            // Rotation is stored as Euler angles, which is also the form Sync compares against and
            // rebuilds with Quaternion.Euler.
            mRotate = go.transform.localRotation.eulerAngles;

            mScaleDirty = true;
            mScale = go.transform.localScale;

            // Renderer info
            mRendererDirty = true;
            // Order matters when several renderers exist: MeshRenderer wins over
            // SkinnedMeshRenderer, which wins over SpriteRenderer, and any other renderer becomes
            // Other.
            if (go.GetComponent<MeshRenderer>() != null) {
                mRenderer = ERenderer.Mesh;
            } else if (go.GetComponent<SkinnedMeshRenderer>() != null) {
                mRenderer = ERenderer.SkinnedMesh;
            } else if (go.GetComponent<SpriteRenderer>() != null) {
                mRenderer = ERenderer.Sprite;
            } else if (go.renderer != null) {
                mRenderer = ERenderer.Other;
            } else {
                mRenderer = ERenderer.None;
            }

            mRendererEnabledDirty = true;
            // Renderer properties are read only when a renderer was found, otherwise they default
            // to false.
            mRendererEnabled = (mRenderer == ERenderer.None) ? false : go.renderer.enabled;

            mCastShadowsDirty = true;
            mCastShadows = (mRenderer == ERenderer.None) ? false : go.renderer.castShadows;

            mReceiveShadowsDirty = true;
            mReceiveShadows = (mRenderer == ERenderer.None) ? false : go.renderer.receiveShadows;

            // A Remote holder neither sends nor computes bounds, so both flags stay off.
            if (mHolderType == EHolderType.Remote) {
                mBoundMinDirty = false;
                mBoundMaxDirty = false;
            } else {
                mBoundMinDirty = true;
                // A MeshRenderer without a MeshFilter has no mesh to measure, so the minimum is
                // simply not flagged as changed.
                if (mRenderer == ERenderer.Mesh) {
                    MeshFilter MF = go.GetComponent<MeshFilter>();
                    if (MF == null) {
                        mBoundMinDirty = false;
                    } else {
                        mBoundMin = MF.mesh.bounds.min;
                    }
                } else if (mRenderer == ERenderer.SkinnedMesh) {
                    SkinnedMeshRenderer SMR = go.GetComponent<SkinnedMeshRenderer>();
                    // This branch is only reached after a SkinnedMeshRenderer was found above, so
                    // SMR is non-null here.
                    mBoundMin = SMR.localBounds.min;
                } else if (mRenderer == ERenderer.Sprite) {
                    mBoundMin = Vector3.zero;

                    SpriteRenderer SR = go.GetComponent<SpriteRenderer>();
                    // Example: a 512 by 256 texture whose sprite rect is 256 pixels wide and whose
                    // bounds are 2.56 units wide stores (512, 256, 100). Without a sprite or
                    // texture the value stays all zero.
                    if (SR != null && SR.sprite != null && SR.sprite.texture != null) {
                        mBoundMin.x = SR.sprite.texture.width;
                        mBoundMin.y = SR.sprite.texture.height;
                        mBoundMin.z = SR.sprite.textureRect.width / SR.bounds.size.x;
                    }
                } else {
                    mBoundMin = Vector3.zero;
                }

                mBoundMaxDirty = true;
                if (mRenderer == ERenderer.Mesh) {
                    MeshFilter MF = go.GetComponent<MeshFilter>();
                    if (MF == null) {
                        mBoundMaxDirty = false;
                    } else {
                        mBoundMax = MF.mesh.bounds.max;
                    }
                } else if (mRenderer == ERenderer.SkinnedMesh) {
                    SkinnedMeshRenderer SMR = go.GetComponent<SkinnedMeshRenderer>();
                    mBoundMax = SMR.localBounds.max;
                } else if (mRenderer == ERenderer.Sprite) {
                    mBoundMax = Vector3.zero;

                    SpriteRenderer SR = go.GetComponent<SpriteRenderer>();
                    if (SR != null && SR.sprite != null) {
                        // Example: bounds from x = -1 to x = 1 (size 2) with the transform at x =
                        // 0 gives pivot 1 and a stored x of 0.5, the centre; y is computed the
                        // same way.
                        Vector3 pivot = go.transform.position - SR.bounds.min;

                        mBoundMax.x = pivot.x / SR.bounds.size.x;
                        mBoundMax.y = pivot.y / SR.bounds.size.y;
                    }
                } else {
                    mBoundMax = Vector3.zero;
                }
            }

            // Camera info
            mCameraDirty = true;
            // go.camera is the Camera component on the object; a non-null camera is classified by
            // its projection mode.
            if (go.camera == null) {
                mCamera = ECamera.None;
            } else {
                mCamera = go.camera.orthographic ? ECamera.Orthograpic : ECamera.Perspective;
            }

            mCameraEnabledDirty = true;
            mCameraEnabled = (mCamera == ECamera.None) ? false : go.camera.enabled;

            mFieldOfViewDirty = true;
            // One field serves both projections: orthographic size for orthographic cameras, field
            // of view for perspective ones.
            mFieldOfView = (mCamera == ECamera.None) ? 0f : (mCamera == ECamera.Orthograpic) ? go.camera.orthographicSize : go.camera.fieldOfView;

            mNearDirty = true;
            mNear = (mCamera == ECamera.None) ? 0f : go.camera.nearClipPlane;

            mFarDirty = true;
            mFar = (mCamera == ECamera.None) ? 0f : go.camera.farClipPlane;
        }

        /// <summary>
        /// Reconciles mirror and object value by value, in the direction chosen by each dirty flag;
        /// returns false only when the GameObject is gone, and true after the pass otherwise.
        /// </summary>
        public virtual bool Sync(FindGameObjectHolder findGameObjectHolder) {
            GameObject go = mGORef.Target as GameObject;
            if (go == null) {
                return false;
            }

            // Transform info
            if ((mParentInstanceID != 0 || go.transform.parent != null)
                && (go.transform.parent == null || mParentInstanceID != go.transform.parent.gameObject.GetInstanceID())) {
                // The block is only entered when the stored parent ID and the actual parent
                // disagree, with 0 standing for no parent.
                if (mParentDirty) {
                    if (findGameObjectHolder != null) {
                        if (mParentInstanceID == 0) {
                            go.transform.parent = null;
                        } else {
                            // If the lookup finds no holder, or that holder's object is gone, the
                            // parent is left unchanged; the flag below is still cleared, so the
                            // request is not retried.
                            GameObjectHolder parentHolder = findGameObjectHolder.Invoke(mParentInstanceID);
                            if (parentHolder != null && parentHolder.gameObject != null) {
                                go.transform.parent = parentHolder.gameObject.transform;
                            }
                        }
                    }
                    // Also cleared when no lookup delegate was given, dropping the requested
                    // parent change.
                    mParentDirty = false;
                } else {
                    // The object was reparented elsewhere, so the new parent's ID (or 0 at the
                    // root) is recorded and flagged for sending.
                    mParentInstanceID = (go.transform.parent == null) ? 0 : go.transform.parent.gameObject.GetInstanceID();
                    mParentDirty = true;
                }
            }

            // Same two-way rule as every value below: a pending local value overwrites the object,
            // otherwise the object's value is adopted and flagged.
            if (mName != go.name) {
                if (mNameDirty) {
                    go.name = mName;
                    mNameDirty = false;
                } else {
                    mName = go.name;
                    mNameDirty = true;
                }
            }

            if (mEnabled != go.activeSelf) {
                if (mEnableDirty) {
                    go.SetActive(mEnabled);
                    mEnableDirty = false;
                } else {
                    mEnabled = go.activeSelf;
                    mEnableDirty = true;
                }
            }

            // Unity's Vector3 inequality is approximate, so differences smaller than its tolerance
            // neither push nor pull a value.
            if (mPosition != go.transform.localPosition) {
                if (mPositionDirty) {
                    go.transform.localPosition = mPosition;
                    mPositionDirty = false;
                } else {
                    mPosition = go.transform.localPosition;
                    mPositionDirty = true;
                }
            }

            // The object's angles come back from eulerAngles in Unity's normalized form, so a
            // stored rotation expressed in another form can still compare as different.
            if (mRotate != go.transform.localRotation.eulerAngles) {
                if (mRotateDirty) {
                    go.transform.localRotation = Quaternion.Euler(mRotate);
                    mRotateDirty = false;
                } else {
                    mRotate = go.transform.localRotation.eulerAngles;
                    mRotateDirty = true;
                }
            }

            if (mScale != go.transform.localScale) {
                if (mScaleDirty) {
                    go.transform.localScale = mScale;
                    mScaleDirty = false;
                } else {
                    mScale = go.transform.localScale;
                    mScaleDirty = true;
                }
            }

            // Renderer info
            if (mRenderer != ERenderer.Other
                && ((mRenderer == ERenderer.None && (go.GetComponent<MeshRenderer>() != null || go.GetComponent<SkinnedMeshRenderer>() != null || go.GetComponent<SpriteRenderer>() != null))
                || (mRenderer != ERenderer.None && go.GetComponent<MeshRenderer>() == null && go.GetComponent<SkinnedMeshRenderer>() == null && go.GetComponent<SpriteRenderer>() == null)
                || (mRenderer == ERenderer.Mesh && go.GetComponent<MeshRenderer>() == null) || (mRenderer != ERenderer.Mesh && go.GetComponent<MeshRenderer>() != null)
                || (mRenderer == ERenderer.SkinnedMesh && go.GetComponent<SkinnedMeshRenderer>() == null) || (mRenderer != ERenderer.SkinnedMesh && go.GetComponent<SkinnedMeshRenderer>() != null)
                || (mRenderer == ERenderer.Sprite && go.GetComponent<SpriteRenderer>() == null) || (mRenderer != ERenderer.Sprite && go.GetComponent<SpriteRenderer>() != null)
                )) {
                // Reached only when the tracked kind is not Other and the object's MeshRenderer,
                // SkinnedMeshRenderer and SpriteRenderer components do not match it.
                if (mRendererDirty) {
                    // A requested None removes the first renderer found, in the same Mesh,
                    // SkinnedMesh, Sprite order used by Init.
                    if (mRenderer == ERenderer.None) {
                        if (go.GetComponent<MeshRenderer>() != null) {
                            if (go.GetComponent<MeshRenderer>() != null) {
                                // Local holders use deferred Destroy, so the component is still
                                // attached until the end of the frame; other holders use
                                // DestroyImmediate, which removes it at once.
                                if (mHolderType == EHolderType.Local) {
                                    UnityEngine.Object.Destroy(go.GetComponent<MeshRenderer>());
                                } else {
                                    UnityEngine.Object.DestroyImmediate(go.GetComponent<MeshRenderer>());
                                }
                            }
                            // The MeshFilter goes together with the MeshRenderer, since it only
                            // supplies that renderer's mesh.
                            if (mHolderType == EHolderType.Local) {
                                UnityEngine.Object.Destroy(go.GetComponent<MeshFilter>());
                            } else {
                                UnityEngine.Object.DestroyImmediate(go.GetComponent<MeshFilter>());
                            }
                        } else if (go.GetComponent<SkinnedMeshRenderer>() != null) {
                            if (mHolderType == EHolderType.Local) {
                                UnityEngine.Object.Destroy(go.GetComponent<SkinnedMeshRenderer>());
                            } else {
                                UnityEngine.Object.DestroyImmediate(go.GetComponent<SkinnedMeshRenderer>());
                            }
                        } else if (go.GetComponent<SpriteRenderer>() != null) {
                            if (mHolderType == EHolderType.Local) {
                                UnityEngine.Object.Destroy(go.GetComponent<SpriteRenderer>());
                            } else {
                                UnityEngine.Object.DestroyImmediate(go.GetComponent<SpriteRenderer>());
                            }
                        }
                    } else if (mRenderer == ERenderer.Mesh) {
                        // Adds the requested renderer kind; existing renderers of other kinds are
                        // not removed here.
                        go.AddComponent<MeshRenderer>();
                    } else if (mRenderer == ERenderer.SkinnedMesh) {
                        go.AddComponent<SkinnedMeshRenderer>();
                    } else if (mRenderer == ERenderer.Sprite) {
                        go.AddComponent<SpriteRenderer>();
                    }
                    mRendererDirty = false;
                } else {
                    // Reads the kind back with the same precedence as Init, except that an
                    // unrecognised renderer becomes None here rather than Other.
                    if (go.GetComponent<MeshRenderer>() != null) {
                        mRenderer = ERenderer.Mesh;
                    } else if (go.GetComponent<SkinnedMeshRenderer>() != null) {
                        mRenderer = ERenderer.SkinnedMesh;
                    } else if (go.GetComponent<SpriteRenderer>() != null) {
                        mRenderer = ERenderer.Sprite;
                    } else {
                        mRenderer = ERenderer.None;
                    }
                    mRendererDirty = true;
                }
            }
            // Renderer flags are synced only for the three recognised kinds, since those are the
            // cases where a renderer is known to exist.
            if (mRenderer != ERenderer.None && mRenderer != ERenderer.Other) {
                if (mRendererEnabled != go.renderer.enabled) {
                    if (mRendererEnabledDirty) {
                        go.renderer.enabled = mRendererEnabled;
                        mRendererEnabledDirty = false;
                    } else {
                        mRendererEnabled = go.renderer.enabled;
                        mRendererEnabledDirty = true;
                    }
                }

                if (mCastShadows != go.renderer.castShadows) {
                    if (mCastShadowsDirty) {
                        go.renderer.castShadows = mCastShadows;
                        mCastShadowsDirty = false;
                    } else {
                        mCastShadows = go.renderer.castShadows;
                        mCastShadowsDirty = true;
                    }
                }

                if (mReceiveShadows != go.renderer.receiveShadows) {
                    if (mReceiveShadowsDirty) {
                        go.renderer.receiveShadows = mReceiveShadows;
                        mReceiveShadowsDirty = false;
                    } else {
                        mReceiveShadows = go.renderer.receiveShadows;
                        mReceiveShadowsDirty = true;
                    }
                }

                // Bounds are refreshed only for Local holders and are never written onto the
                // object.
                if (mHolderType == EHolderType.Local) {
                    if (mRenderer == ERenderer.Mesh) {
                        if (go.GetComponent<MeshFilter>() != null) {
                            // The minimum is refreshed only while not already flagged; a flagged
                            // value that differs keeps its flag until Clear.
                            if (mBoundMin != go.GetComponent<MeshFilter>().mesh.bounds.min && !mBoundMinDirty) {
                                mBoundMin = go.GetComponent<MeshFilter>().mesh.bounds.min;
                                mBoundMinDirty = true;
                            }
                        }
                    } else if (mRenderer == ERenderer.SkinnedMesh) {
                        // A flagged value that differs has its flag cleared here rather than being
                        // refreshed, so the live bounds are picked up on the following Sync.
                        if (mBoundMin != go.GetComponent<SkinnedMeshRenderer>().localBounds.min) {
                            if (mBoundMinDirty) {
                                mBoundMinDirty = false;
                            } else {
                                mBoundMin = go.GetComponent<SkinnedMeshRenderer>().localBounds.min;
                                mBoundMinDirty = true;
                            }
                        }
                    } else if (mRenderer == ERenderer.Sprite) {
                        // A pending flag is cleared without any comparison; otherwise each of the
                        // three sprite metrics is compared and any change is taken and flagged.
                        if (mBoundMinDirty) {
                            mBoundMinDirty = false;
                        } else {
                            SpriteRenderer SR = go.GetComponent<SpriteRenderer>();
                            if (SR != null && SR.sprite != null && SR.sprite.texture != null) {
                                if (mBoundMin.x != SR.sprite.texture.width) {
                                    mBoundMin.x = SR.sprite.texture.width;
                                    mBoundMinDirty = true;
                                }
                                if (mBoundMin.y != SR.sprite.texture.height) {
                                    mBoundMin.y = SR.sprite.texture.height;
                                    mBoundMinDirty = true;
                                }
                                // Same ratio as Init, texture-rect width over world width, for
                                // example 256 pixels over 2.56 units giving 100.
                                if (mBoundMin.z != (SR.sprite.textureRect.width / SR.bounds.size.x)) {
                                    mBoundMin.z = (SR.sprite.textureRect.width / SR.bounds.size.x);
                                    mBoundMinDirty = true;
                                }
                            }
                        }
                    }

                    if (mRenderer == ERenderer.Mesh) {
                        if (go.GetComponent<MeshFilter>() != null) {
                            if (mBoundMax != go.GetComponent<MeshFilter>().mesh.bounds.max) {
                                if (mBoundMaxDirty) {
                                    mBoundMaxDirty = false;
                                } else {
                                    mBoundMax = go.GetComponent<MeshFilter>().mesh.bounds.max;
                                    mBoundMaxDirty = true;
                                }
                            }
                        }
                    } else if (mRenderer == ERenderer.SkinnedMesh) {
                        // The maximum is refreshed only while not already flagged, as for the mesh
                        // minimum above.
                        if (mBoundMax != go.GetComponent<SkinnedMeshRenderer>().localBounds.max && !mBoundMaxDirty) {
                            mBoundMax = go.GetComponent<SkinnedMeshRenderer>().localBounds.max;
                            mBoundMaxDirty = true;
                        }
                    } else if (mRenderer == ERenderer.Sprite) {
                        // The sprite pivot fractions are computed only in Init; here a pending
                        // flag is just cleared.
                        if (mBoundMaxDirty) {
                            mBoundMaxDirty = false;
                        }
                    }
                }
            }

            // Camera info
            if ((mCamera != ECamera.None && go.camera == null)
                || (mCamera == ECamera.None && go.camera != null)
                || (mCamera == ECamera.Orthograpic && (go.camera == null || !go.camera.orthographic))
                || (mCamera != ECamera.Orthograpic && go.camera != null && go.camera.orthographic)
                || (mCamera == ECamera.Perspective && (go.camera == null || go.camera.orthographic))
                || (mCamera != ECamera.Perspective && go.camera != null && !go.camera.orthographic)) {
                // Reached when the tracked camera state and the object's camera disagree in
                // presence or projection mode.
                if (mCameraDirty) {
                    if (mCamera == ECamera.None) {
                        // The camera is removed with deferred Destroy whatever the holder type;
                        // mCamera is already None, so the camera settings below are skipped.
                        UnityEngine.Object.Destroy(go.GetComponent<Camera>());
                    } else {
                        // After AddComponent, go.camera refers to the new Camera, so its
                        // projection can be set straight away.
                        go.AddComponent<Camera>();
                        if (mCamera == ECamera.Orthograpic) {
                            go.camera.orthographic = true;
                        } else if (mCamera == ECamera.Perspective) {
                            go.camera.orthographic = false;
                        }
                    }
                    mCameraDirty = false;
                } else {
                    // Reads the object's current camera state back and flags it for sending.
                    if (go.camera == null) {
                        mCamera = ECamera.None;
                    } else if (go.camera.orthographic) {
                        mCamera = ECamera.Orthograpic;
                    } else if (!go.camera.orthographic) {
                        mCamera = ECamera.Perspective;
                    }
                    mCameraDirty = true;
                }
            }

            // Enabled state, field of view and clip planes are reconciled only while a camera is
            // tracked.
            if (mCamera != ECamera.None) {
                if (mCameraEnabled != go.camera.enabled) {
                    if (mCameraEnabledDirty) {
                        go.camera.enabled = mCameraEnabled;
                        mCameraEnabledDirty = false;
                    } else {
                        mCameraEnabled = go.camera.enabled;
                        mCameraEnabledDirty = true;
                    }
                }

                // The shared field is compared against orthographic size or field of view
                // depending on the tracked projection.
                if (mCamera == ECamera.Orthograpic) {
                    if (mFieldOfView != go.camera.orthographicSize) {
                        if (mFieldOfViewDirty) {
                            go.camera.orthographicSize = mFieldOfView;
                            mFieldOfViewDirty = false;
                        } else {
                            mFieldOfView = go.camera.orthographicSize;
                            mFieldOfViewDirty = true;
                        }
                    }
                } else if (mCamera == ECamera.Perspective) {
                    if (mFieldOfView != go.camera.fieldOfView) {
                        if (mFieldOfViewDirty) {
                            go.camera.fieldOfView = mFieldOfView;
                            mFieldOfViewDirty = false;
                        } else {
                            mFieldOfView = go.camera.fieldOfView;
                            mFieldOfViewDirty = true;
                        }
                    }
                }

                if (mNear != go.camera.nearClipPlane) {
                    if (mNearDirty) {
                        go.camera.nearClipPlane = mNear;
                        mNearDirty = false;
                    } else {
                        mNear = go.camera.nearClipPlane;
                        mNearDirty = true;
                    }
                }

                if (mFar != go.camera.farClipPlane) {
                    if (mFarDirty) {
                        go.camera.farClipPlane = mFar;
                        mFarDirty = false;
                    } else {
                        mFar = go.camera.farClipPlane;
                        mFarDirty = true;
                    }
                }
            }

            // Reaching here means the object was alive; true says nothing about whether anything
            // changed, which Dirty reports.
            return true;
        }


        /// <summary>
        /// Marks every value as consumed without touching the stored values or the GameObject; call
        /// it after the pending changes have been read, or they will be reported again.
        /// </summary>
        public void Clear() {
            mParentDirty = false;

            mNameDirty = false;

            mEnableDirty = false;

            mPositionDirty = false;

            mRotateDirty = false;

            mScaleDirty = false;

            mRendererDirty = false;

            mRendererEnabledDirty = false;

            mCastShadowsDirty = false;

            mReceiveShadowsDirty = false;

            mBoundMinDirty = false;

            mBoundMaxDirty = false;

            mCameraDirty = false;

            mCameraEnabledDirty = false;

            mFieldOfViewDirty = false;

            mNearDirty = false;

            mFarDirty = false;
        }
    }
    #endregion //GameObjectHolder
}
