// Stand-in for the design-links framework: creates the user data of the application and sub ids it handles.
using Bentley.ECObjects.Schema;

namespace Bentley.DesignLinks
{
    public interface IUserDataHandler
    {
        bool CanHandle (uint appID, uint subID);
        IUserData CreateUserData (uint appID, uint subID);
        IECSchema GetECSchema ();
    }
}
