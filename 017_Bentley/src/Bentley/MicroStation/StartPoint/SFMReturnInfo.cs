/*
 * Carries a string-keyed set of SPManagedDocument items with a check-in option, type and comment,
 * all set by the constructor and held in public mutable fields.
 */
using System.Collections.Generic;

namespace Bentley.MicroStation.StartPoint
{
    public class SFMReturnInfo
    {
        public Dictionary<string, SPManagedDocument> SelectedItems;
        public eCheckInOption CheckInOption;
        public eCheckInType CheckInType;
        public string CheckInComment;
        public SFMReturnInfo(Dictionary<string, SPManagedDocument> ht, eCheckInOption checkinopt, eCheckInType checkintype, string checkincomment)
        {
            // Keeps the caller's dictionary reference rather than a copy, so edits made through
            // either reference are shared; a null argument stays null.
            SelectedItems = ht;
            CheckInOption = checkinopt;
            CheckInType = checkintype;
            CheckInComment = checkincomment;
        }
    }
}
