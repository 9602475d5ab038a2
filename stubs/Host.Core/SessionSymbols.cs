// Stand-in for the host program: the session's expression symbols (namespace Session) and the diagnostics that list
// the session's toolboxes and dialogs.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bentley.ECObjects.Expressions;

namespace Bentley.Internal.MicroStation
{
    public static class SessionSymbols
    {
        /// <summary>Session.ActiveFileName, Session.ActiveModelName, Session.IsActiveModelReadOnly().</summary>
        public static void PublishSymbols (ref ECContext context)
        {
            ECContext session = new ECContext ();
            context.AddSymbol (new NamespaceSymbol ("Session", session));
            session.AddSymbol (new ValueSymbol ("ActiveFileName", Session.Instance.GetActiveFileName ()));
            session.AddSymbol (new ValueSymbol ("ActiveModelName", ModelReference.Active.Name));
            session.AddSymbol (new StaticMethodSymbol ("IsActiveModelReadOnly", new TypeIdentifier (typeof (SessionSymbols)), "IsActiveModelReadOnly"));
        }

        /// <summary>The in-memory models are writable.</summary>
        public static bool IsActiveModelReadOnly ()
        {
            return false;
        }

        /// <summary>Lists the toolboxes: the stand-in host has none of its own.</summary>
        public static void ShowAvailableToolBoxes (string title, string noToolboxesText, string namedToolboxFormat, string mdlToolboxFormat, string mdlToolFrameFormat)
        {
            ListDialog.ShowList (title, new List<string> (), noToolboxesText);
        }

        /// <summary>Lists the MDL dialogs: the stand-in host runs no MDL applications.</summary>
        public static void ShowAvailableMdlDialogs (string title, string noDialogsText)
        {
            ListDialog.ShowList (title, new List<string> (), noDialogsText);
        }

        /// <summary>Lists the open .NET windows of the add-ins (the host's WinForms adapters).</summary>
        public static void ShowAvailableDotNetDialogs (string title, string noDialogsText)
        {
            List<string> names = new List<string> ();
            foreach (Form form in Application.OpenForms)
            {
                if (form is Bentley.MicroStation.WinForms.Adapter)
                    names.Add (form.Name + " (" + form.Text + ")");
            }
            ListDialog.ShowList (title, names, noDialogsText);
        }
    }
}
