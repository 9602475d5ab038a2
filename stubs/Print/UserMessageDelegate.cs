// Stand-in for the print API: delegate UserMessageDelegate.
using System;

namespace Bentley.Print
{
    public delegate void UserMessageDelegate(IUserMessage userMessage);
}
