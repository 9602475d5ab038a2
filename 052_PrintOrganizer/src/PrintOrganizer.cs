/*
 * Holds what DoFileSpecValidityCheck learns about one referenced file: its validity, a replacement
 * value, and which property of each print definition points at it.
 */
using System.Collections.Generic;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
    //--------------------------------------------------------------------------------------
    internal class  FileSpecValidityCheckSturct
    {
        public FileSpecValidity validity;
        public string modifiedVal;      /* not required for ValidnExists things  */
        public Dictionary<IPrintSetItem, string> printSetItemsPropertynames;
   

        public FileSpecValidityCheckSturct()
        {
            validity = FileSpecValidity.Untested;
            modifiedVal = null;
            printSetItemsPropertynames = new Dictionary<IPrintSetItem, string> ();

        }
    }

}
