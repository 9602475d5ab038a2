// Stand-in for the print API: the status of publishing a print set, one print definition after another.
using System;

namespace Bentley.MicroStation.Print
{
    [Serializable]
    public class PublishingStatus : OperationStatus
    {
        public string PrintDefinitionName { get; set; }
        public int PublishIndex { get; set; }
        public int PublishCount { get; set; }

        /// <summary>Takes the text and percentage of a status raised while one definition prints.</summary>
        public static void Copy (PublishingStatus destination, OperationStatus source)
        {
            if (null == destination || null == source || ReferenceEquals (destination, source))
                return;
            destination.StatusText = source.StatusText;
            destination.PercentComplete = source.PercentComplete;
        }
    }
}
