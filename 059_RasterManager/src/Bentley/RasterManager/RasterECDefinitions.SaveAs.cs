using System;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation;
using ECPropertyPaneMS = Bentley.MicroStation.Templates;

namespace Bentley.RasterManager
    {
    #region Selector Enums
    
    /// <summary>
    /// Defines {enum of ECProprty Type}
    /// </summary> 
    public enum SelectorSaveAsProperty
        {
        /// <summary>
        /// Raster Format related ec properties 
        /// </summary>
        FileType = 499,
        /// <summary>
        /// Category values (500, 400, 300) group the properties whose identifiers sit just below
        /// them.
        /// </summary>
        FormatCategory = 500,


        /// <summary>
        /// Options ec properties 
        /// </summary>
        Compression = 497,
        ColorMode = 498,
        Tiled = 496,
        /// <summary>
        /// NumberOfColors 397 and Tiled 496 are grouped in the options block though their values
        /// differ from Priority order.
        /// </summary>
        NumberOfColors = 397,        
        OptionsCategory = 400,

        /// <summary>
        /// GeoCooridantes ec properties
        /// </summary>
        GeoCategory = 300,
        SisterFile = 265,
        Geocoding=299,
        TakeGCSFrom = 298,
        GCSName = 297,
        GCSDescription = 296,

        /// <summary>
        /// General Options and conversion ec properties 
        /// </summary>
        BackgroundColor = 396,
        Reprojected = 398,
        Resampled = 399,        
    };

    /// <summary>
    /// Defines <see cref="PrioritySaveAsProperty"/>
    /// </summary> 
    public enum PrioritySaveAsProperty
        {
        /// <summary>
        /// Raster Format related ec properties 
        /// </summary>
        FileType = 499,
        FormatCategory = 500,


        /// <summary>
        /// Options ec properties 
        /// </summary>
        Compression = 497,
        ColorMode = 498,
        OptionsCategory = 400,

        /// <summary>
        /// GeoCooridantes ec properties
        /// </summary>
        GeoCategory = 300,
        SisterFile = 265,
        Geocoding = 299,
        TakeGCSFrom = 298,
        GCSName = 297,
        GCSDescription = 296,

        /// <summary>
        /// General Options and conversion ec properties 
        /// </summary>
        BackgroundColor = 395,
        /// <summary>
        /// Tiled is 396 here and 496 in the selector enum, so the same property has a different
        /// identifier in each.
        /// </summary>
        Tiled = 396,
        NumberOfColors = 397,
        Reprojected = 398,
        Resampled = 399
        };
    #endregion
}
