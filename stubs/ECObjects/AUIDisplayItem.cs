// Stand-in for the EC framework's abstract UI: an item shown in a repository view, named by its typed key.
namespace Bentley.EC.AbstractUI
{
    public class AUIDisplayItem
    {
        private readonly System.Collections.Hashtable m_extendedData = new System.Collections.Hashtable ();

        public Bentley.ECSystem.ECTypedKey Key { get; protected set; }

        public System.Collections.Hashtable ExtendedData
        {
            get { return m_extendedData; }
        }
    }
}
