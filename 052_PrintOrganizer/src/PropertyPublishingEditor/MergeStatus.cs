using System;

namespace PrintOrganizer.PropertyPublishingEditor
{
  //
  // Enum type for the validity check results on planned
  // merge of types.
  //
  internal enum MergeStatus
  {
    /// <summary>
    /// Only Success allows the merge; the other values give the reason it is refused.
    /// </summary>
    Success,
    NoClasses,
    TypesMismatch
  };
}
