/*
 * Defines three plain enumerations for document actions, application kinds and display levels,
 * each numbered from zero in declared order.
 */
using System;
using System.Windows.Forms;
using System.Web;
using Bentley.FrontPageRPC;

namespace Bentley
{
    public enum Action
    {
        New,
        View,
        Edit,
        Reference,
        Save
    }

    public enum ApplicationType
    {
        EDIT,
        VIEWER,
        REDLINE
    }

    public enum DisplayLevel
    {
        NODISPLAY,
        DISPLAY,
        RECOMMENDED
    }
}
