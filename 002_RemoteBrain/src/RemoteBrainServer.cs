/*
 * Runs the server side of a remote link. A lazily created singleton listens for a client, mirrors
 * the scene to it through SceneSynchronizer, and offers named triggers that the client can fire to
 * run local callbacks. Update must be called regularly. While connected, it alternates between
 * advancing the synchronizer and, once a sync pass is complete, sending queued changes and then
 * draining incoming messages. A trigger is pending until it is announced, confirmed in mTriggers
 * after that, and updated after a confirmed one is renamed; all of them go back to pending on
 * disconnect, so the next client is sent every trigger again.
 */
using RemoteBrain.Network.NetMessages;

using System.Collections.Generic;

using UnityEngine;

namespace RemoteBrain
{
    public class RemoteBrainServer
    {
        // Constants
        private const string					mEnableSyncTag		= "Enable Scene Synchronization";
        /// <summary>
        /// These are the two names the built-in sync toggle trigger switches between; each name
        /// matches the callback the trigger carries while it has that name.
        /// </summary>
        private const string					mDisableSyncTag		= "Disable Scene Synchronization";

        // Members
        private static RemoteBrainServer		mRemoteBrainServer	= null;
        /// <summary>
        /// A parameterless callback that runs when the client fires the trigger holding it.
        /// </summary>
        public delegate void LocalFunc();

        // Trigger Members
        private int								mNextTriggerID;
        /// <summary>
        /// Triggers the client has not been told about yet; the next outgoing pass sends them as
        /// add messages and moves them to mTriggers.
        /// </summary>
        private List<RemoteTrigger>				mPendingTriggers;

        /// <summary>
        /// Confirmed triggers renamed since the last outgoing pass; they are sent as update
        /// messages and then returned to mTriggers.
        /// </summary>
        private List<RemoteTrigger>				mUpdatedTriggers;
        /// <summary>
        /// Triggers the client knows about; only these can be fired by an incoming trigger message.
        /// </summary>
        private List<RemoteTrigger>				mTriggers;
        /// <summary>
        /// Their ids are sent as remove messages on the next outgoing pass, and the list is then
        /// cleared.
        /// </summary>
        private List<RemoteTrigger>				mRemovedTriggers;
        /// <summary>
        /// Set after one exchange of messages, so the next connected Update goes to the
        /// synchronizer branch instead of exchanging again.
        /// </summary>
        private bool							mMessagesHandled;

        // Network Members
        private SceneSynchronizer				mSceneSynchronizer;
        private NetworkManagerServer			mNetworkManagerServer;
        /// <summary>
        /// When false, Update stops advancing the synchronizer; the sync toggle trigger flips it.
        /// </summary>
        private bool							mSynchronizeScene;

        /// <summary>
        /// Created on first access, so the first read also runs the constructor, which starts
        /// listening on a fixed port.
        /// </summary>
        public static RemoteBrainServer instance
        {
            get
            {
                if (mRemoteBrainServer != null)
                    return RemoteBrainServer.mRemoteBrainServer;

                return RemoteBrainServer.mRemoteBrainServer = new RemoteBrainServer();
            }
        }

        // Constructor
        private RemoteBrainServer()
        {
            mPendingTriggers = new List<RemoteTrigger>();
            mUpdatedTriggers = new List<RemoteTrigger>();
            mTriggers = new List<RemoteTrigger>();
            mRemovedTriggers = new List<RemoteTrigger>();
            // Registers the sync toggle before any other trigger, so it takes id 0; it stays in
            // the pending list until a client is connected and a pass completes.
            AddRemoteTrigger(mDisableSyncTag, DisableSceneSync);
            mMessagesHandled = false;

            mSceneSynchronizer = new SceneSynchronizer();
            mNetworkManagerServer = new NetworkManagerServer();
            mNetworkManagerServer.Listen(61234);
            mSynchronizeScene = true;
        }

        public void Update()
        {
            if (mNetworkManagerServer.Connected)
            {
                // A pass counts as complete once the synchronizer has no pending holders and has
                // something to report. After one exchange the flag sends the next call to the else
                // branch, so messages are sent and read at most every other call. For example,
                // with sync disabled the synchronizer stays frozen with SyncComplete true, so
                // calls alternate between exchanging messages and only clearing the flag.
                if (mSceneSynchronizer.SyncComplete && !mMessagesHandled)
                {
                    CreateOutgoingMessages();
                    HandleIncomingMessages();
                    mMessagesHandled = true;
                }
                else
                {
                    if (mSynchronizeScene)
                        mSceneSynchronizer.Update();
                    mMessagesHandled = false;
                }
            }
            else
            {
                // Disconnected: all scene state is dropped so the next client gets every object as
                // new, and every known trigger is queued to be announced again.
                mSceneSynchronizer.Reset();

                if (mUpdatedTriggers.Count > 0)
                {
                    mPendingTriggers.AddRange(mUpdatedTriggers);
                    mUpdatedTriggers.Clear();
                }

                if (mTriggers.Count > 0)
                {
                    mPendingTriggers.AddRange(mTriggers);
                    mTriggers.Clear();
                }

                // Removal notices are dropped because a new client is only sent adds. If the
                // toggle currently has the enable name, EnableSceneSync renames it inside the
                // pending list back to the disable name with the same id, so the next client
                // starts with sync on.
                mRemovedTriggers.Clear();

                // If the sync was disabled, enable it again
                if (mPendingTriggers.Find(trigger => trigger.name == mEnableSyncTag) != null)
                    EnableSceneSync();
            }
        
            // Runs after the branch in both states, so the network manager is advanced even while
            // no client is connected.
            mNetworkManagerServer.Update();
        }

        /// <summary>
        /// Queues a new trigger to be announced on the next outgoing pass. The name must be unique
        /// across the pending, updated and confirmed lists; a duplicate is only logged and nothing
        /// is added. For example, the sync toggle takes id 0 and the first trigger added after it
        /// takes id 1.
        /// </summary>
        public void AddRemoteTrigger(string name, LocalFunc func)
        {
            RemoteTrigger pendingTrigger = mPendingTriggers.Find(curTrigger => curTrigger.name == name);
            RemoteTrigger updatedTrigger = mUpdatedTriggers.Find(curTrigger => curTrigger.name == name);
            RemoteTrigger trigger = mTriggers.Find(curTrigger => curTrigger.name == name);

            if (pendingTrigger == null && updatedTrigger == null && trigger == null)
                mPendingTriggers.Add(new RemoteTrigger(mNextTriggerID++, name, func));
            else
                Debug.LogError("<RemoteBrain> Add trigger failed - Trigger with name \"" + name + "\" already exists");
        }

        /// <summary>
        /// Renames a trigger and swaps its callback while keeping its id, by replacing the
        /// instance. Where the trigger is found decides what the client sees. A still-pending one
        /// stays pending and is announced once under the new name. A confirmed one moves to the
        /// updated list and is sent as an update. One already updated is replaced within that list.
        /// An unknown old name is only logged.
        /// </summary>
        public void UpdateRemoteTrigger(string oldName, string newName, LocalFunc func)
        {
            RemoteTrigger pendingTrigger = mPendingTriggers.Find(curTrigger => curTrigger.name == oldName);
            if (pendingTrigger != null)
            {
                mPendingTriggers.Remove(pendingTrigger);
                // The replacement is appended, so its place in the pending announcement order
                // moves to the end.
                mPendingTriggers.Add(new RemoteTrigger(pendingTrigger.id, newName, func));
                return;
            }

            RemoteTrigger trigger = mTriggers.Find(curTrigger => curTrigger.name == oldName);
            if (trigger != null)
            {
                mTriggers.Remove(trigger);
                mUpdatedTriggers.Add(new RemoteTrigger(trigger.id, newName, func));
                return;
            }

            RemoteTrigger updatedTrigger = mUpdatedTriggers.Find(curTrigger => curTrigger.name == oldName);
            if (updatedTrigger != null)
            {
                mUpdatedTriggers.Remove(updatedTrigger);
                mUpdatedTriggers.Add(new RemoteTrigger(updatedTrigger.id, newName, func));
                return;
            }

            Debug.LogError("<RemoteBrain> Update trigger failed - Trigger with name \"" + oldName + "\" does not exist");
        }

        /// <summary>
        /// Runs from the toggle's callback or on disconnect; it renames the toggle so the trigger
        /// the client sees next disables sync again.
        /// </summary>
        private void EnableSceneSync()
        {
            mSynchronizeScene = true;
            UpdateRemoteTrigger(mEnableSyncTag, mDisableSyncTag, DisableSceneSync);
        }

        /// <summary>
        /// For example, the client fires id 0 under the disable name. The flag goes false, and id 0
        /// becomes the enable name with EnableSceneSync as its callback; that change is sent as an
        /// update on the next outgoing pass.
        /// </summary>
        private void DisableSceneSync()
        {
            mSynchronizeScene = false;
            UpdateRemoteTrigger(mDisableSyncTag, mEnableSyncTag, EnableSceneSync);
        }

        /// <summary>
        /// Sends everything queued since the last exchange in a fixed order: property changes of
        /// known objects, new objects, removed objects, removed triggers, new triggers, then
        /// renamed triggers. The property returns the synchronizer's own list, not a copy, so the
        /// AddRange further down changes the synchronizer's state.
        /// </summary>
        private void CreateOutgoingMessages()
        {
			// Updated holders
			List<GameObjectHolder>			go			= mSceneSynchronizer.UpdatedHolders;

			foreach(GameObjectHolder updatedGO in go)
			{
				// Only holders marked dirty send anything. Each dirty property becomes one update
				// message carrying the instance id, the kind of update and the new value.
				if(updatedGO.Dirty)
				{
					if(updatedGO.ParentDirty)
					{
						NetMessage updateParent		= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Parent, updatedGO.ParentInstanceID);
						mNetworkManagerServer.SendMessage(updateParent);
					}
					if(updatedGO.NameDirty)
					{
						NetMessage updateName		= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Name, updatedGO.Name);
						mNetworkManagerServer.SendMessage(updateName);
					}
					if(updatedGO.EnableDirty)
					{
						NetMessage updateEnable		= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Active, updatedGO.Enabled);
						mNetworkManagerServer.SendMessage(updateEnable);
					}
					if(updatedGO.PositionDirty)
					{
						NetMessage updatePosition	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Position, updatedGO.Position);
						mNetworkManagerServer.SendMessage(updatePosition);
					}
					if(updatedGO.RotateDirty)
					{
						NetMessage updateRotate		= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Rotation, updatedGO.Rotate);
						mNetworkManagerServer.SendMessage(updateRotate);
					}
					if(updatedGO.ScaleDirty)
					{
						NetMessage updateScale		= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Scale, updatedGO.Scale);
						mNetworkManagerServer.SendMessage(updateScale);
					}
					// When the renderer type is dirty, the type and all five renderer values are
					// sent whatever their own flags say. Otherwise, each renderer value is sent
					// only if its own flag is set. For example, an unchanged type with only shadow
					// casting dirty sends one message, while a changed type sends six.
					if(updatedGO.RendererDirty)
					{
						NetMessage updateRendererType	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.RendererType, updatedGO.Renderer);
						mNetworkManagerServer.SendMessage(updateRendererType);

						updateRendererType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.RendererEnabled, updatedGO.RendererEnabled);
						mNetworkManagerServer.SendMessage(updateRendererType);

						updateRendererType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.CastShadows, updatedGO.CastShadows);
						mNetworkManagerServer.SendMessage(updateRendererType);

						updateRendererType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.ReceiveShadows, updatedGO.ReceiveShadows);
						mNetworkManagerServer.SendMessage(updateRendererType);

						updateRendererType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.BoundsMin, updatedGO.boundMin);
						mNetworkManagerServer.SendMessage(updateRendererType);

						updateRendererType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.BoundsMax, updatedGO.boundMax);
						mNetworkManagerServer.SendMessage(updateRendererType);
					}
					else
					{
						if(updatedGO.RendererEnabledDirty)
						{
							NetMessage updateRendererParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.RendererEnabled, updatedGO.RendererEnabled);
							mNetworkManagerServer.SendMessage(updateRendererParams);
						}
						if(updatedGO.CastShadowsDirty)
						{
							NetMessage updateRendererParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.CastShadows, updatedGO.CastShadows);
							mNetworkManagerServer.SendMessage(updateRendererParams);
						}
						if(updatedGO.ReceiveShadowsDirty)
						{
							NetMessage updateRendererParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.ReceiveShadows, updatedGO.ReceiveShadows);
							mNetworkManagerServer.SendMessage(updateRendererParams);
						}
						if(updatedGO.boundMinDirty)
						{
							NetMessage updateRendererParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.BoundsMin, updatedGO.boundMin);
							mNetworkManagerServer.SendMessage(updateRendererParams);
						}
						if(updatedGO.boundMaxDirty)
						{
							NetMessage updateRendererParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.BoundsMax, updatedGO.boundMax);
							mNetworkManagerServer.SendMessage(updateRendererParams);
						}
					}
					// Cameras follow the same rule: a dirty camera type sends the type plus
					// enabled, field of view, near and far, five messages in all.
					if(updatedGO.cameraDirty)
					{
						NetMessage updateCameraType		= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.CameraType, updatedGO.camera);
						mNetworkManagerServer.SendMessage(updateCameraType);

						updateCameraType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.CameraEnbaled, updatedGO.cameraEnabled);
						mNetworkManagerServer.SendMessage(updateCameraType);

						updateCameraType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.FieldOfView, updatedGO.fieldOfView);
						mNetworkManagerServer.SendMessage(updateCameraType);

						updateCameraType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Near, updatedGO.near);
						mNetworkManagerServer.SendMessage(updateCameraType);

						updateCameraType				= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Far, updatedGO.far);
						mNetworkManagerServer.SendMessage(updateCameraType);
					}
					else
					{
						if(updatedGO.cameraEnabledDirty)
						{
							NetMessage updateCameraParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.CameraEnbaled, updatedGO.cameraEnabled);
							mNetworkManagerServer.SendMessage(updateCameraParams);
						}
						if(updatedGO.fieldOfViewDirty)
						{
							NetMessage updateCameraParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.FieldOfView, updatedGO.fieldOfView);
							mNetworkManagerServer.SendMessage(updateCameraParams);
						}
						if(updatedGO.nearDirty)
						{
							NetMessage updateCameraParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Near, updatedGO.near);
							mNetworkManagerServer.SendMessage(updateCameraParams);
						}
						if(updatedGO.farDirty)
						{
							NetMessage updateCameraParams	= new NetUpdateGameObjectMessage(updatedGO.InstanceID, NetMessage.ENetGameObjectUpdateType.Far, updatedGO.far);
							mNetworkManagerServer.SendMessage(updateCameraParams);
						}
					}

					updatedGO.Clear();
				}
			}

			List<GameObjectHolder>			newGO		= mSceneSynchronizer.NewHolders;
			if(newGO.Count > 0)
			{
				foreach(GameObjectHolder holder in newGO)
				{
					NetMessage				newObject;
					// The form of the add message depends on which optional parts the holder has:
					// transform only, transform plus camera, transform plus renderer, or all
					// three, with the kinds sent as int. For example, a holder with a renderer and
					// no camera uses the third form, carrying the type, enabled, both shadow flags
					// and the bounds.
					if(holder.Renderer == GameObjectHolder.ERenderer.None)
					{
						if(holder.camera == GameObjectHolder.ECamera.None)
						{
							newObject	= new NetAddGameObjectMessage(	holder.InstanceID, holder.ParentInstanceID, holder.Name, holder.Enabled
																		, holder.Position, holder.Rotate, holder.Scale);
						}
						else
						{
							newObject	= new NetAddGameObjectMessage(	holder.InstanceID, holder.ParentInstanceID, holder.Name, holder.Enabled
																		, holder.Position, holder.Rotate, holder.Scale
																		, (int)holder.camera, holder.cameraEnabled, holder.fieldOfView, holder.near, holder.far);
						}
					}
					else
					{
						if(holder.camera == GameObjectHolder.ECamera.None)
						{
							newObject	= new NetAddGameObjectMessage(	holder.InstanceID, holder.ParentInstanceID, holder.Name, holder.Enabled
																		, holder.Position, holder.Rotate, holder.Scale
																		, (int)holder.Renderer, holder.RendererEnabled, holder.CastShadows, holder.ReceiveShadows
																		, holder.boundMin, holder.boundMax);
						}
						else
						{
							newObject	= new NetAddGameObjectMessage(	holder.InstanceID, holder.ParentInstanceID, holder.Name, holder.Enabled
																		, holder.Position, holder.Rotate, holder.Scale
																		, (int)holder.Renderer, holder.RendererEnabled, holder.CastShadows, holder.ReceiveShadows
																		, holder.boundMin, holder.boundMax
																		, (int)holder.camera, holder.cameraEnabled, holder.fieldOfView, holder.near, holder.far);
						}
					}

					mNetworkManagerServer.SendMessage(newObject);
					holder.Clear();
				}
				// Once announced, new holders join the updated list, so their later changes go out
				// as update messages; the new list is then emptied.
				go.AddRange(newGO);
				newGO.Clear();
			}

			// A removed object needs only its instance id in the message.
			List<GameObjectHolder>		removeGO	= mSceneSynchronizer.RemovedHolders;
			foreach(GameObjectHolder holder in removeGO)
			{
				NetMessage				removeObject	= new NetRemoveGameObjectMessage(holder.InstanceID);
				mNetworkManagerServer.SendMessage(removeObject);
			}
			removeGO.Clear();

			if(mRemovedTriggers.Count > 0)
			{
				foreach(RemoteTrigger trigger in mRemovedTriggers)
				{
					NetMessage		removedTrigger	= new NetRemoveTriggerMessage(trigger.id);
					mNetworkManagerServer.SendMessage(removedTrigger);
				}
				mRemovedTriggers.Clear();
			}

			// Pending triggers are announced before renamed ones. Both end up in mTriggers, the
			// list that incoming trigger messages are matched against.
			if(mPendingTriggers.Count > 0)
			{
				foreach(RemoteTrigger trigger in mPendingTriggers)
				{
					NetMessage		newTrigger	= new NetAddTriggerMessage(trigger.name, trigger.id);
					mNetworkManagerServer.SendMessage(newTrigger);

					mTriggers.Add(trigger);
				}

				mPendingTriggers.Clear();
			}

			if(mUpdatedTriggers.Count > 0)
			{
				foreach(RemoteTrigger trigger in mUpdatedTriggers)
				{
					NetMessage		updateTrigger	= new NetUpdateTriggerMessage(trigger.name, trigger.id);
					mNetworkManagerServer.SendMessage(updateTrigger);

					mTriggers.Add(trigger);
				}

				mUpdatedTriggers.Clear();
			}
		}

        /// <summary>
        /// Drains the receive queue until it returns null, applying each message in arrival order.
        /// Message kinds are matched by exact runtime type, so anything else, including a subclass
        /// of these types, is ignored.
        /// </summary>
        private void HandleIncomingMessages()
        {
            List<GameObjectHolder> updatedHolders = mSceneSynchronizer.UpdatedHolders;
        
            NetMessage message = mNetworkManagerServer.ReciveMessage();
            while (message != null)
            {
                if (message.GetType() == typeof(NetUpdateGameObjectMessage))
                {
                    NetUpdateGameObjectMessage netUpdateMsg = (NetUpdateGameObjectMessage)message;

                    // Edits are applied only to holders in the updated list; an instance id that
                    // matches nothing there is dropped without notice.
                    GameObjectHolder holder = updatedHolders.Find(x => x.InstanceID == netUpdateMsg.InstanceID);
                    if (holder != null)
                    {
						// Each kind of update expects NewValue boxed as one specific type (int,
						// string, bool, Vector3, float or a renderer or camera kind); unboxing a
						// different type throws InvalidCastException.
						if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Parent)
						{
							holder.ParentInstanceID			= (int)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Name)
						{
							holder.Name						= (string)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Active)
						{
							holder.Enabled					= (bool)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Position)
						{
							holder.Position					= (Vector3)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Rotation)
						{
							holder.Rotate					= (Vector3)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Scale)
						{
							holder.Scale					= (Vector3)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.RendererType)
						{
							holder.Renderer					= (GameObjectHolder.ERenderer)(int)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.RendererEnabled)
						{
							holder.RendererEnabled			= (bool)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.CastShadows)
						{
							holder.CastShadows				= (bool)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.ReceiveShadows)
						{
							holder.ReceiveShadows			= (bool)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.BoundsMin)
						{
							holder.boundMin					= (Vector3)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.BoundsMax)
						{
							holder.boundMax					= (Vector3)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.CameraType)
						{
							holder.camera					= (GameObjectHolder.ECamera)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.CameraEnbaled)
						{
							holder.cameraEnabled			= (bool)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.FieldOfView)
						{
							holder.fieldOfView				= (float)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Near)
						{
							holder.near						= (float)netUpdateMsg.NewValue;
						}
						else if(netUpdateMsg.UpdateType == NetMessage.ENetGameObjectUpdateType.Far)
						{
							holder.far						= (float)netUpdateMsg.NewValue;
						}
                    }
                }
                else if (message.GetType() == typeof(NetTriggerMessage))
                {
                    NetTriggerMessage netTriggerMsg = (NetTriggerMessage)message;

                    // Only confirmed triggers can fire. A trigger renamed since the last outgoing
                    // pass sits in the updated list, so a second firing of id 0 in the same batch
                    // after a sync toggle is ignored.
                    RemoteTrigger trigger = mTriggers.Find(curTrigger => curTrigger.id == netTriggerMsg.id);
                    if (trigger != null)
                    {
                        // The callback may move this trigger out of mTriggers, as the sync toggle
                        // does; that change reaches the client on the next outgoing pass.
                        trigger.Trigger();
                        Debug.Log("<RemoteBrain> Trigger \"" + trigger.name + "\" called.");
                    }
                }

                message = mNetworkManagerServer.ReciveMessage();
            }
        }
    }
}
