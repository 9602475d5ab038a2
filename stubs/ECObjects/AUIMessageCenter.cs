// Stand-in for the EC framework's abstract UI: its message center.
namespace Bentley.EC.AbstractUI.Messages
{
    public class AUIMessageCenter
    {
    }
}
