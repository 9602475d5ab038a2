/*
 * Defines persistent user data that has no fields of its own. It is identified by the application
 * and sub IDs from ViewProxyDataSchemaHolder, and it converts itself into an EC instance of that
 * holder's single tag class.
 */
using Bentley.DesignLinks;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

internal class ViewProxyData : IUserData
{
    public ViewProxyData()
    {
    }
    public virtual IUserData Copy()
    {
        // There is no state to carry over, so a copy is just a new empty object.
        return new ViewProxyData();
    }

    public virtual uint GetAppID()
    {
     return ViewProxyDataSchemaHolder.AppID;
 }

    public virtual uint GetSubID()
    {
        return ViewProxyDataSchemaHolder.SubID;
    }

    public virtual bool IsPersistent()
    {
     return true;
 }

    public virtual int FromECInstance(IECInstance instance, ILinkTreeSpec proxyMgr)
    {
        int err = 0;

        
        return err;
    }

    /// <summary>
    /// Reads the cached schema from the holder, so the first call also builds it. The created
    /// instance is returned with no values set.
    /// </summary>
    public virtual IECInstance ToECInstance()
    {
        IECInstance instance = ViewProxyDataSchemaHolder.GetSchema().GetClass(ViewProxyDataSchemaHolder.XML_ECUserProxyTag).CreateInstance();

        return instance;
    }
}
