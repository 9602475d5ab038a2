using Bentley.Civil;
using Bentley.Geometry;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary> HitPath interface </summary>
    ///----------------------------------------------------------------------------------
    public interface IHitPath : ISelectionPath
        {
        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Returns the source of the hit path (e.g. Tentative) see MicroStation MicroStationDGN.HitSource
        ///</summary>
        ///--------------------------------------------------------------------------------------
        HitSource HitSource
            {
            // Tells how the hit was produced, for example by a tentative snap or a data point.
            get;
            }

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Returns the 3 dimensional point where the hit occurred
        ///</summary>
        ///--------------------------------------------------------------------------------------
        DPoint3d HitPoint
            {
            // HitPoint can differ from TestPoint, which the snap journal records.
            get;
            }

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Returns the 3 dimensional point where the hit was tested
        ///</summary>
        ///--------------------------------------------------------------------------------------
        DPoint3d TestPoint
            {
            // The snap journal records this point and replays the locate from it.
            get;
            }
        }
    }
