// Stand-in for the design-links framework: data an application keeps on a link, told apart by its application
// and sub id, and stored on the link as an EC instance.
using Bentley.ECObjects.Instance;

namespace Bentley.DesignLinks
{
    public interface IUserData
    {
        IUserData Copy ();
        uint GetAppID ();
        uint GetSubID ();
        bool IsPersistent ();
        /// <summary>Reads the data from the stored instance; 0 on success.</summary>
        int FromECInstance (IECInstance instance, ILinkTreeSpec proxyMgr);
        IECInstance ToECInstance ();
    }
}
