using System.Collections.Generic;
using Bentley.MicroStation.Print;

namespace PrintOrganizer
{
    //--------------------------------------------------------------------------------------
    internal enum FileSpecValidity
    {
        /// <summary>
        /// The result of checking one managed file reference. Untested is only used while
        /// FileExistsCheck runs.
        /// </summary>
        Invalid,
        Untested,
        ValidnExists,
        ValidnReplaced,
        ValidnMoved
    }
    //--------------------------------------------------------------------------------------
    internal class  FileSpecValidityCheckSturct
    {
        public FileSpecValidity validity;
        public string modifiedVal;      /* not required for ValidnExists things  */
        /// <summary>
        /// Each referring definition mapped to its file property name, for example "X". Updates
        /// write "X.Ufs" or "X.Moniker". One entry per definition.
        /// </summary>
        public Dictionary<IPrintSetItem, string> printSetItemsPropertynames;
   

        public FileSpecValidityCheckSturct()
        {
            validity = FileSpecValidity.Untested;
            modifiedVal = null;
            printSetItemsPropertynames = new Dictionary<IPrintSetItem, string> ();

        }
    }

}
