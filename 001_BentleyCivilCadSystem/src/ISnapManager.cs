/*
 * Declares a snapping service contract that exposes the current hit, snap path, snap descriptors,
 * tentative point and snap mode, plus switches for snapping and locating. Callers register
 * AccuSnap handlers, restrict allowed snaps by group, install a key-point filter, and clear
 * current or tentative state.
 */
using Bentley.Geometry;
using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
{        
    public  interface ISnapManager
    {
        IHitPath CurrentHit { get;}     
        bool SnapEnabled{get; set;}

        bool LocateEnabled{get; set;}

        bool IsSnapActive{get;}

        bool IsAccudrawSnapActive{ get;}

        bool IsTentativeActive { get; }

        void AccuSnapResetButton();

        ISnapPath CurrentSnapPath
        {
            get;
        }

        bool IsTentativeSnapped
        {
            get;
        }

        IButtonEvent CurrentTentativePoint
        {
            get;
        }

        SnapDescriptor CurrentSnapDescriptor
        {
            get;
        }

        SnapDescriptor MSSnapDescriptor
        {
            get;
        }

 	    void AddAccuSnapHandler(IAccuSnapEvents handler);
 	
 	    void DropAccuSnapHandler(IAccuSnapEvents handler);

        void OnHoverFinished();
        SnapType CurrentSnapMode
        {
            get;
        }

        /// <summary>
        /// SnapGroup values are distinct powers of two, so several groups can be combined with
        /// bitwise OR.
        /// </summary>
        void SetValidSnaps(SnapGroup snapGroup);

        void ResetValidSnaps();

        void SetSnapKeyPointFilterDelegate(SnapKeyPointFilterDelegate handler);

        void Clear();

        void ClearTentativePoints();
    }
}
