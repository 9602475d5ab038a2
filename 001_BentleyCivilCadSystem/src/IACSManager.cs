/*
 * Switches which auxiliary coordinate system is active in a given viewport; each call names both
 * the system and the viewport.
 */
using Bentley.Civil;
using Bentley.Geometry;
using Bentley.Civil.Geometry;

using Bentley.Civil.BCSystem;
using Bentley.Civil.Objects;
using Bentley.Civil.Graphics;
using Bentley.Civil.Geometry.Linear;

namespace Bentley.Civil.CadSystem
    {
    ///-------------------------------------------------------------------------------------
    ///<summary>
    /// ACS Manager interface.
    ///</summary>
    ///-------------------------------------------------------------------------------------
    public interface IACSManager
        {
        void SetActive (IAuxiliaryCoordinatesSystem auxCoordSystem, IViewport viewport);
        /// <summary>
        /// Counterpart of SetActive, taking the same system and viewport pair.
        /// </summary>
        void RemoveAsActive (IAuxiliaryCoordinatesSystem auxCoordSystem, IViewport viewport);
        }
    }
