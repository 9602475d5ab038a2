// Stand-in for the host program: the property-pane converter of string properties that hold a file name.
using System.ComponentModel;

namespace Bentley.Properties
{
    public class FileNameConverter : StringConverter
    {
        /// <summary>The extended type name that marks a string property as a file name.</summary>
        public const string FileNameExtendedType = "FileName";
    }
}
