/*
 * Provides one shared handler for the view proxy data. It matches that data by its application and
 * sub ID pair, creates empty ViewProxyData objects for it, and exposes the schema they map to,
 * taking all of these from ViewProxyDataSchemaHolder.
 */
using Bentley.DesignLinks;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

internal class ViewProxyDataHandler : IUserDataHandler
{
    static ViewProxyDataHandler s_dataHandler = null;

    private ViewProxyDataHandler()
    {
    }

    /// <summary>
    /// Creates the handler on the first call and returns that same object afterwards; with the
    /// constructor private, this is the only way to obtain one.
    /// </summary>
    public static ViewProxyDataHandler Get()
    {
        if (null != s_dataHandler)
            return s_dataHandler;

        s_dataHandler = new ViewProxyDataHandler();

        return s_dataHandler;
    }

    public virtual bool CanHandle(uint appID, uint subID)
    {
     return (appID == ViewProxyDataSchemaHolder.AppID && subID == ViewProxyDataSchemaHolder.SubID);
 }

    /// <summary>
    /// Does not look at either ID; matching the pair is left to CanHandle.
    /// </summary>
    public virtual IUserData CreateUserData(uint appID, uint subID)
    {
     return new ViewProxyData();
 }

    public virtual IECSchema GetECSchema()
    {
        return ViewProxyDataSchemaHolder.GetSchema();
    }
}
