using System;
using System.Collections;

namespace Bentley
{
    /// <summary>
    /// Orders extensions by their numeric Priority, lowest first; a priority that is not a number comes last.
    /// </summary>
    public class PriorityComparer : IComparer
    {
        public int Compare(object x, object y)
        {
            return Priority((ExtensionInfo)x).CompareTo(Priority((ExtensionInfo)y));
        }

        private static int Priority(ExtensionInfo info)
        {
            int priority;
            return int.TryParse(info.Priority, out priority) ? priority : int.MaxValue;
        }
    }
}
