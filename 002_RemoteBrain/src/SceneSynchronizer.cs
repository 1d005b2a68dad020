/*
 * Keeps a set of holders that mirror the scene's GameObjects and refreshes them in repeating
 * passes spread over many Update calls. The Add stage turns the last pass's updated holders into
 * the pending queue and creates holders for any active scene object not yet known. The Update
 * stage syncs up to 50 queued holders per call, moving live ones to the updated list and vanished
 * ones to the removed list. RemoteBrainServer reads the lists once SyncComplete is true and
 * empties the new and removed ones. FindGameObjectHolder searches all four lists and is handed to
 * each holder's Sync.
 */
using System.Collections.Generic;

using UnityEngine;

namespace RemoteBrain
{
    public class SceneSynchronizer
    {
        private enum UpdateStage
        {
            Add, Update
        };
    
        // Constants
        private const int									mMaxObjPerUpdate	= 50;

        // Members
        private UpdateStage									mUpdateStage;
        private List<GameObjectHolder>						mUpdatedHolders;
        /// <summary>
        /// Holders waiting to be synced in the current pass, taken from the front.
        /// </summary>
        private List<GameObjectHolder>						mPedningHolders;
        private List<GameObjectHolder>						mNewHolders;
		private List<GameObjectHolder>						mRemovedHolders;
        private GameObjectHolder.FindGameObjectHolder		mFindGameObjectHolderDel;

        public List<GameObjectHolder> UpdatedHolders
        {
            get { return mUpdatedHolders; }
        }

		public List<GameObjectHolder> NewHolders
		{
			get { return mNewHolders; }
		}

		public List<GameObjectHolder> RemovedHolders
		{
			get { return mRemovedHolders; }
		}

        /// <summary>
        /// True only when the queue is drained and there is something to report. For example, right
        /// after the first Add stage the queue is still empty while the new list is full, so this
        /// is already true.
        /// </summary>
        public bool SyncComplete
        {
            get
            {
                return mPedningHolders.Count == 0
                    && (mUpdatedHolders.Count > 0 || mNewHolders.Count > 0 || mRemovedHolders.Count > 0);
            }

        }
        public SceneSynchronizer()
        {
            mUpdateStage			= UpdateStage.Add;
            mUpdatedHolders			= new List<GameObjectHolder>();
            mPedningHolders			= new List<GameObjectHolder>();
            mNewHolders				= new List<GameObjectHolder>();
            mRemovedHolders			= new List<GameObjectHolder>();
            mFindGameObjectHolderDel	= new GameObjectHolder.FindGameObjectHolder(FindGameObjectHolder);
        }

        /// <summary>
        /// Empties every list but leaves the stage as it is. A pass cut short in the Update stage
        /// then finds the queue empty and returns to Add on the next call.
        /// </summary>
        public void Reset()
        {
            mUpdatedHolders.Clear();
			mPedningHolders.Clear();
            mNewHolders.Clear();
            mRemovedHolders.Clear();
        }

        public void Update()
        {
            if (mUpdateStage == UpdateStage.Add)
            {
                // Swap the pending list with the updated list
                List<GameObjectHolder> ssnTmp	= mPedningHolders;
                // The swap reuses the two lists: the queue, which is empty by the time Add is
                // reached, becomes the updated list, and the last pass's updated holders become
                // the queue.
                mPedningHolders					= mUpdatedHolders;
                mUpdatedHolders					= ssnTmp;

                // Prepare to find all the removed holders
                mRemovedHolders.Clear();

                // Add the new holders
                mPedningHolders.AddRange(mNewHolders);
                // Every active scene object without a holder in any list gets one in the new list;
                // objects that already have a holder are skipped.
                AddSceneNodes();

                // Move on to the update stage
                mUpdateStage = UpdateStage.Update;
            }
            else if (mUpdateStage == UpdateStage.Update)
            {
                UpdateSceneNodes();

                if (mPedningHolders.Count == 0)
                    mUpdateStage = UpdateStage.Add;
            }
        }

        private void AddSceneNodes()
        {
            // FindObjectsOfType returns only active objects, so inactive ones are reached through
            // AddNewChildren instead.
            Object[] foundObjects = Object.FindObjectsOfType(typeof(GameObject));
            foreach (Object obj in foundObjects)
            {
                GameObject newGO = (GameObject)obj;
                AddNewGO(newGO);
            }
        }
    
        private void UpdateSceneNodes()
        {
            // count also grows by each child added, so a discovered subtree uses up the same cap
            // of 50. For example, a holder that brings in 4 children uses 5 slots.
            for (int count = 0; count < mMaxObjPerUpdate && mPedningHolders.Count > 0; count++)
            {
                GameObjectHolder holder = mPedningHolders[0];
                mPedningHolders.RemoveAt(0);

                bool goExists = holder.Sync(mFindGameObjectHolderDel);

                if (goExists)
                {
                    mUpdatedHolders.Add(holder);

                    GameObject gameObject = holder.gameObject;
                    // Only inactive direct children are considered here, since active ones are
                    // already found by AddSceneNodes.
                    count += AddNewChildren(gameObject, true);
                }
                else
                {
                    mRemovedHolders.Add(holder);
                }
            }
        }

        /// <summary>
        /// Searches the updated, pending, new and removed lists in that order, and returns null
        /// when the id is in none of them.
        /// </summary>
        private GameObjectHolder FindGameObjectHolder(int instanceID)
        {
            GameObjectHolder holder;

            holder = mUpdatedHolders.Find(x => x.InstanceID == instanceID);
            if (holder == null)
            {
                holder = mPedningHolders.Find(x => x.InstanceID == instanceID);
                if (holder == null)
                {
                    holder = mNewHolders.Find(x => x.InstanceID == instanceID);
                    if (holder == null)
                    {
                        holder = mRemovedHolders.Find(x => x.InstanceID == instanceID);
                    }
                }
            }

            return holder;
        }

        /// <summary>
        /// Returns how many holders were created. It recurses through every child of a newly added
        /// child, but a child that already has a holder is not walked.
        /// </summary>
        private int AddNewChildren(GameObject go, bool onlyInactive)
        {
            int count = 0;

            for (int childNo = 0; childNo < go.transform.childCount; ++childNo)
            {
                GameObject child = go.transform.GetChild(childNo).gameObject;
                if (!onlyInactive || !child.activeSelf)
                {
                    if (AddNewGO(child))
                    {
                        ++count;
                        count += AddNewChildren(child, false);
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Creates and initialises a holder only when no list holds one for this instance id, and
        /// returns whether it did so.
        /// </summary>
        private bool AddNewGO(GameObject go)
        {
            GameObjectHolder holder = FindGameObjectHolder(go.GetInstanceID());
            if (holder == null)
            {
                holder = new GameObjectHolder(go);
                holder.Init();
                mNewHolders.Add(holder);
                return true;
            }

            return false;
        }
    }
}
