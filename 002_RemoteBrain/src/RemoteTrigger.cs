/*
 * Pairs a trigger's numeric id and name with the callback that Trigger runs; the server renames a
 * trigger by building a new instance with the old id.
 */
namespace RemoteBrain
{
    public class RemoteTrigger
    {
        // Members
        private int												mID;
        private string											mName;
        private RemoteBrainServer.LocalFunc						mFunc;
        
        public int id
        {
            get { return mID; }
        }

        public string name
        {
            get { return mName; }
        }

        public RemoteTrigger(int id, string name, RemoteBrainServer.LocalFunc func)
        {
            mID = id;
            mName = name;
            mFunc = func;
        }

        public void Trigger()
        {
            mFunc();
        }
    }
}
