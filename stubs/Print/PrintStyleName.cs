// Stand-in for the print API: the name of a print style and the file it comes from.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PrintStyleName
    {
        public PrintStyleName(string sourceFileName, string name)
        {
            SourceFileName = sourceFileName;
            Name = name;
        }

        public string SourceFileName { get; private set; }
        public string Name { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
