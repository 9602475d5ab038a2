// Stand-in for the host program: the selection set of the session, kept in memory. Each change raises the add-ins'
// selection-changed event.
using System.Collections.Generic;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;

namespace Bentley.Internal.MicroStation
{
    public static class SelectionSet
    {
        private static readonly List<Element> s_elements = new List<Element> ();

        public static IList<Element> Elements
        {
            get { lock (s_elements) return s_elements.ToArray (); }
        }

        /// <summary>Adds the element unless an add-in rejects it before (PreAdd, its file position being its id).</summary>
        public static void Add (Element element)
        {
            lock (s_elements)
                if (s_elements.Contains (element))
                    return;
            if (!AddIn.RaisePreAdd ((uint)element.ElementId))
                return;
            lock (s_elements)
                s_elements.Add (element);
            AddIn.RaiseSelectionChanged (AddIn.SelectionChangedEventArgs.ActionKind.SelectionAllAtOnce);
        }

        public static void Remove (Element element)
        {
            lock (s_elements)
            {
                if (!s_elements.Remove (element))
                    return;
            }
            AddIn.RaiseSelectionChanged (AddIn.SelectionChangedEventArgs.ActionKind.SelectionAllAtOnce);
        }

        public static void Clear ()
        {
            lock (s_elements)
            {
                if (0 == s_elements.Count)
                    return;
                s_elements.Clear ();
            }
            AddIn.RaiseSelectionChanged (AddIn.SelectionChangedEventArgs.ActionKind.SelectionAllAtOnce);
        }
    }
}
