// Stand-in for the host program: marks a property shown in an explorer's property pane, with its label and place.
using System;

namespace Bentley.Internal.MicroStation
{
    [AttributeUsage (AttributeTargets.Property)]
    public class ECPanePropertyAttribute : Attribute
    {
        public string DisplayLabel;
        public int SortPriority;
    }
}
