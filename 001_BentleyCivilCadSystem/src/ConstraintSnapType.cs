using System;

namespace Bentley.Civil.CadSystem
    {
    /// <summary>
    /// Constraint Policy allow for the application of multiple constraints at once.
    /// Such as Microstation Snaps and Station Elevations (e.g. Alignment Station Elevation Snap)
    /// Also constraints on two distances e.g. Profile Station Delta Elevation snap
    /// </summary>
    public enum ConstraintSnapType
        {
        /// <summary>
        /// NoSnap is 0, the default for an unset field.
        /// </summary>
        NoSnap                          = 0, // No constraint
        MicroStationSnap                = 1, // Use MicroStation snaps for Constraint value and Constraint reference
        OneLinearElement                = 2, // Single constraint with 1 linear element snap as a reference
        TwoLinearElements               = 3, // Single constraint with 2 linear element snaps as a reference
        OnePoint                        = 4, // Single constraint with 1 point snapped to find reference e.g. fixed alignment station
        TwoPoints                       = 5, // Single constraint with 2 points snapped to find reference e.g. Profile Station Delta Elevation
        OneLinearElementOnePoint        = 6, // Single constraint with 1 linear element + 1 point(for intersection) snapped to find reference e.g. profile station constraint with single alignment snap
        /// <summary>
        /// Members from 7 up are profile station snaps, each with its own combination of
        /// references.
        /// </summary>
        ProfileStationElevation   	    = 7, // Profile Station snap for station elevations e.g. profile station elevation    
        ProfileStationDeltaElevation    = 8, // Profile Station Delta Elevation snap - set particular station and delta elevation e.g. station elevation with proposed surface elevation delta height
        ProfileStationSlope	            = 9, // Profile Station Slope snap - set particular station or use horizontal distance from current datapoint and slope from given start station
        ProfileStationProfileOffset     = 10, // Profile Station Profile Offset snap
        }
    }
