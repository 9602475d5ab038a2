/*
 * Receiver registered via ISessionManager.AddMessageCenterListener to get written messages.
 */
using Bentley.Civil;

namespace Bentley.Civil.CadSystem
    {
    public interface IMessageCenterListener
        {
        void MessageWrite( MessageType messageType, string message, string detail, int detailMessageAttributes );
        }
    }
