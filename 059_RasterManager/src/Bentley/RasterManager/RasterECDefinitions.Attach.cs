using System;
using System.Runtime.InteropServices;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.MicroStation;
using ECPropertyPaneMS = Bentley.MicroStation.Templates;

namespace Bentley.RasterManager
    {
    #region Enums1
    /// <summary>
    /// Enum for raster attach related ec properties
    /// </summary> 
    public enum AttachProperty
        {
        /// <summary>
        /// These numbers are property identifiers; each group's category holds the highest value of
        /// its block (for example Level 899 and the others sit under GeneralCategory 900), so new
        /// members should stay inside their block.
        /// </summary>
        Level = 899,
        /// <summary>
        /// BMLayer and BingMapsCategory form their own block in the 849 to 850 range.
        /// </summary>
        BMLayer = 849,

        Class = 894,
        Priority = 893,

        LogicalName = 799,
        Description = 798,

        Style = 896,
        Weight = 895,
        Color = 897,
        LevelName = 898,

        Locked = 398,
        Snappable = 399,
        ExtendedCategory = 400,
        /// <summary>
        /// Falls in the 997 to 1000 action block with ReadOnly and PlaceInteractively, not in the
        /// general block beside Locked.
        /// </summary>
        OpenAttachOptionsDialog = 997,

        Draping = 492,
        Clip = 493,
        DisplayGamma = 494,
        PrintGamma = 495,
        PrintInvert = 496,
        Print = 497,
        DisplayPlane = 498,
        Views = 499,
        DisplayPrintCategory = 500,

        Transparency = 592,
        Invert = 593,
        BackgroundIndex = 594,
        Index0 = 595,
        Index1 = 596,
        Brightness = 597,
        Contrast = 598,
        Tint = 599,
        ColorCategory = 600,

        UserDefinedDefaultZValue = 696,
        DefaultZValueFrom = 697,
        GCSInheritedFromModel = 698,
        GeoPriority = 699,
        GeometryCategory = 700,

        ImageCategory = 800,
        BingMapsCategory = 850,

        GeneralCategory = 900,

        ReadOnly = 998,
        PlaceInteractively = 999,
        ActionCategory = 1000,
        };

    #endregion Enums1

    #region IAttachOptions
    /// <summary>
    /// C# interface that wraps IRasterAttachmentOptions interface
    /// </summary>
    public interface IAttachOptions
        {
        /// <summary>
        /// Gets a value that determines if getting a certain capability is possible in the running application.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool get_Capability(GEOCAPABILITY cap);

        #region LogicalName

        /// <summary>
        /// LogicalName is read-only here; changes go through SetLogicalName, which returns an int
        /// status.
        /// </summary>
        string LogicalName { get; }

        int SetLogicalName(String val);

        #endregion LogicalName                

        #region PlaceInteractively
        /// <summary>
        /// Gets / sets a value that determines weather to attach the raster interactively.
        /// </summary>
        bool PlaceInteractively
            {
            // Booleans marshal as a single byte (U1) to match the native interface; the other bool
            // members follow the same rule.
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion PlaceInteractively        

        #region Readonly

        /// <summary>
        /// Gets/Sets a value that determines whether the raster file isreadonly or not
        /// </summary>
        bool ReadOnly
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion Readonly

        #region OpenAttachOptions
        /// <summary>
        /// Gets/Sets a value that determines whether open Attachment options dialog or not.
        /// </summary>
        bool OpenAttachOptionsDialog
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion OpenAttachOptions


        #region Level

        /// <summary>
        /// Gets/Sets the raster kaster attachment level
        /// </summary>
        int Level { get; set; }

        /// <summary>
        /// Gets/Sets the raster kaster attachment level as name
        /// </summary>
        string LevelName { get; set; }
        #endregion Level

        #region Colot, Style, Weight, Class, Priority

        /// <summary>
        /// Raster color
        /// </summary>
        int Color { get; set; }

        /// <summary>
        /// Raster Style
        /// </summary>
        int Style { get; set; }

        /// <summary>
        /// Raster weight
        /// </summary>
        uint Weight { get; set; }

        /// <summary>
        /// Raster class
        /// </summary>
        int Class { get; set; }

        /// <summary>
        /// Raster priority
        /// </summary>
        int Priority { get; set; }

        #endregion Colot, Style, Weight, Class, Priority


        #region Description

        /// <summary>
        /// Gets/Sets Desription for the raster attachment
        /// </summary>
        string Description { get; set; }

        #endregion Description

        #region GeoPriority

        /// <summary>
        /// If two geometries associated with different coordinate systems overlap, 
        /// the geometry with the highest geospatial priority is given preference.
        /// </summary>
        int GeoPriority { get; set; }

        #endregion GeoPriority

        #region Tint, Contrast, BrightNess controls

        /// <summary>
        /// Gets or sets a value indicating the raster's tint.The range is from 0 to 255.
        /// </summary>
        int Tint { get; set; }

        /// <summary>
        ///Gets or sets a value indicating the raster's contrast.The range is from -255 to 255.   
        /// </summary>
        int Contrast { get; set; }

        /// <summary>
        ///Gets or sets a value indicating the raster's brightness. The range is from -255 to 255.  
        /// </summary>
        int Brightness { get; set; }

        /// <summary>
        ///Gets or sets a value indicating the raster's high value cutoff.The range is from 0 to 255.   
        /// </summary>
        int Index1 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the raster's low value cutoff. The range is from 0 to 255.   
        /// </summary>
        int Index0 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the color at which the Raster is transparent. The range is from 0 to 255.   
        /// </summary>

        int BackgroundIndex { get; set; }        
        #endregion Tint, Contrast, BrightNess controls

        #region Transparency

        /// <summary>
        /// Gets or sets a value indicating whether the Raster is transparent.
        /// </summary>
        bool Transparency
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion Transparency

        #region Invert

        /// <summary>
        /// Gets or sets a value indicating whether the Raster is invert.
        /// </summary>
        bool Invert
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion Invert

        #region Views
        /// <summary>
        /// Indexer that determines/sets raster's Views visiblity.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("ViewState")]
        bool this[int ViewNumber]
            {
            // The view visibility indexer is exposed to other languages under the name ViewState.
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion

        #region Display Plane
        /// <summary>
        /// Gets or sets a value that the ID of the raster's display plane.
        /// </summary>
        int DisplayPlane { get; set; }

        #endregion Display Plane

        #region Print options

        /// <summary>
        /// Gets or sets a value indicating whether the Raster prints.
        /// </summary>
        bool Print
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        /// <summary>
        /// Gets or sets a value indicating whether the Raster invert during printing.
        /// </summary>
        bool PrintInvert
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        /// <summary>
        /// Gets or sets a value that the print gamma for the Raster.
        /// </summary>        
        double PrintGamma { get; set; }        
        #endregion Print options

        #region Display Gamma
        /// <summary>
        /// Gets or sets a value that the display gamma for the Raster.
        /// </summary>
        double DisplayGamma { get; set; }

        #endregion Display Gamma

        #region Clip
        /// <summary>
        /// Gets or sets a value indicating whether the Raster clipped to mask fence.
        /// </summary>
        bool Clip
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion Clip

        #region Snappable
        /// <summary>
        /// Gets or sets a value indicating whether the Raster snappable.
        /// </summary>
        bool Snappable
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion Snappable

        #region Locked
        /// <summary>
        /// Gets or sets a value indicating whether the Raster locked.
        /// </summary>
        bool Locked
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion Locked

        #region Draping
        /// <summary>
        /// Gets or sets a value indicating whether the Raster draped.
        /// </summary>
        bool Draping
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion Draping

        #region GCSInheritedFromModel
        /// <summary>
        /// A value that indicates whether the active design file's geographic coordinate system (if any) 
        /// is used for reprojecting the raster attachment's data.
        /// </summary>
        bool GCSInheritedFromModel
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            [param: MarshalAs(UnmanagedType.U1)] set;
            }

        #endregion GCSInheritedFromModel             

        #region Option for hight info
        /// <summary>
        /// Deifnes what to use for z value assignments
        /// </summary>
        int DefaultZValueFrom { get; set; }

        /// <summary>
        /// Gets/Sets DefaultZValue
        /// </summary>
        double UserDefinedDefaultZValue { get; set; }

        #endregion        


        #region BingMapsLayer
        /// <summary>
        /// Gets or Set the layer type used to query Virtual Earth
        /// </summary>
        int BMLayer { get; set; }        
        #endregion BingMapsLayer

        #region Binary
        /// <summary>
        /// Gets a value indicating whether the raster is binary.
        /// </summary>
        bool Binary
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            }
        #endregion Binary

        #region InnerClass BingMaps

        bool IsBingMapsRaster
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            } 
        #endregion InnerClass BingMaps     

        #region InnerClass DEMFilter
        bool HasDEMFilters
            {
            [return: MarshalAs(UnmanagedType.U1)] get;
            }
        #endregion InnerClass DEMFilter
        }
    #endregion IAttachOptions
    }
