using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;

namespace Bentley.RasterManager
    {
    #region Capability Enum
    /// <summary>
    /// Defines  The capabilities enum
    /// </summary>
    public enum GEOCAPABILITY
        {
        /// <summary>
        /// Gets a value indicating whether a raster header must be constructed from a sister file.
        /// </summary>
        FILE = 4,
        /// <summary>
        /// The values 1 to 5 are exchanged with native code through get_Capability, so they must
        /// not be renumbered.
        /// </summary>
        GEOCODING = 5,
        SISTERFILE = 3,

        /// <summary>
        /// Gets a value indicating whether a raster header must be constructed from the raster file.
        /// </summary>
        RASTERHEADER = 2,

        /// <summary>
        /// Gets a value indicating whether the raster can be used to crop raster data
        /// in a raster attachment without creating a raster sup file.
        /// </summary>
        ATTACHMENT = 1,
        };
    #endregion


    #region Annotations Settings Enums
    /// <summary>
    /// Defines <see cref="AnnotationsSettingsProperty"/>
    /// </summary>
    public enum AnnotationsSettingsProperty
        {
        /// <summary>
        /// HiliteCategory 500 groups the two highlight properties just below it.
        /// </summary>
        DynamicHilite = 499,

        HiliteTransparency = 498,
        HiliteCategory = 500
        }
    #endregion;

    #region DefaultOriginProvider Enum


    /// <summary>
    /// Defines note provider header
    /// </summary>
    public enum DefaultOriginProvider
        {
        /// <summary>
        /// The numbering from 0 to 3 is the provider value held by the native side and must keep
        /// these values.
        /// </summary>
        ProviderUserDefined = 3,
        ProviderActiveViewDepth = 2,
        ProviderActiveACS = 1,
        ProviderGlobalOrigin = 0,
        };
    #endregion
    }
