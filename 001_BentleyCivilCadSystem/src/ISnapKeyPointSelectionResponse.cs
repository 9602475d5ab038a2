using Bentley.Civil.Objects;
using Bentley.Geometry;
using Bentley.Civil;

namespace Bentley.Civil.CadSystem
    {
    /// <summary>
    /// Interface to ISnapKeyPointSelectionResponse which is what is returned from
    /// KeyPointSnapDescriptorSelectionEvent. Contains the status and also the computed
    /// point however the mode cannot be changed as this will cause a 100 warning. Used to be
    /// passed back into MicroStation.
    /// </summary>
    public interface ISnapKeyPointSelectionResponse
        {
        /// <summary>
        /// Gets the computed point for the snap as computed by load computed points in
        /// IKeyPointSnapComputerProvider.
        /// </summary>
        DPoint3d ComputedPoint { get; }
        
        /// <summary>
        /// Gets the computed type for the snap as computed by the load computed points in
        /// IKeyPointSnapComputerProvider.
        /// </summary>
        SnapType ComputedMode { get; }
        
        /// <summary>
        /// Gets the status of the response, certain responses may change the status of the
        /// currently active snap.
        /// </summary>
        SnapSelectionStatus Status { get; }
        };
    }
