using System;
using System.Collections.Generic;

using System.Runtime.InteropServices;

using Bentley.Exceptions;

using Bentley.Geometry;



namespace Bentley.MicroStation.Print
{
    using Units = Bentley.Print.Units;

    public partial class CadPrintStyleSection :
        ICadPrintStyleSection,
        IInternalPrintStyleSection
    {

        #region ICadPrintSettingsSection Members
        //***********************************************************************
        // Public Properties
        //***********************************************************************
        /// <summary>
        /// Returns/sets whether or not to always print binary raster element in Binary Format
        /// </summary>
        /// <value>Returns/sets whether or not to print binary raster element in Binary Format</value>
        public virtual bool PrintBinaryRasterAsIs
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_printBinaryRasterAsIs;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_printBinaryRasterAsIs = value;
                // Assigning any value, even the current one, marks the setting as defined. Merges
                // depend on this flag, not on the value.
                m_isPrintBinaryRasterAsIsDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of print text has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of print text has been defined</returns>
        public virtual bool IsPrintTextDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isPrintTextDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isPrintTextDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets whether or not to always print the text in the design file
        /// </summary>
        /// <returns>Returns whether or not to always print the text in the design file</returns>
        public virtual bool PrintText
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_printText;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_printText = value;
                m_isPrintTextDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of print text nodes has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of print text nodes has been defined</returns>
        public virtual bool IsPrintTextNodesDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isPrintTextNodesDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isPrintTextNodesDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets whether or not to always print the text nodes in the design file
        /// </summary>
        /// <value>Returns/sets whether or not to print the text nodes in the design file</value>
        public virtual bool PrintTextNodes
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_printTextNodes;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_printTextNodes = value;
                m_isPrintTextNodesDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of print tags has been defined.
        /// </summary>
        /// <returns> Returns whether or not the value of print tags has been defined</returns>
        public virtual bool IsPrintTagsDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isPrintTagsDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isPrintTagsDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets whether or not to print tags instead of their subordinate text elements. 
        /// </summary>
        /// <value>Returns/sets whether or not to print tags instead of their subordinate text elements</value>
        public virtual bool PrintTags
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_printTags;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_printTags = value;
                m_isPrintTagsDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of print transparency has been defined.
        /// </summary>
        /// <returns> Returns whether or not the value of print transparency has been defined</returns>
        public virtual bool IsPrintTransparencyDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isPrintTransparencyDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isPrintTransparencyDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets whether or not to print transparent elements
        /// </summary>
        /// <value>Returns/sets whether or not to print transparent elements</value>
        public virtual bool PrintTransparency
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_printTransparency;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_printTransparency = value;
                m_isPrintTransparencyDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of printer form has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of printer form has been defined</returns>
        public virtual bool IsPrinterFormDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isPrinterFormDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                // Asking for "defined" with a null or empty form leaves the flag false. This
                // prevents a defined flag with no printer form behind it. Setting false always
                // sticks.
                bool setValue = true;
                m_isPrinterFormDefined = value;
                // if the user is trying to set printer form as defined
                // printer form should also be defined, otherwise the printer
                // form will be defined but the value of the property will remain empty
                if (value == setValue)
                {
                    if (m_printerForm == null || m_printerForm.Length == 0)
                    {
                        // undefine the printer form if there is no value assigned containing in it
                        m_isPrinterFormDefined = false;
                    }
                }
            }
        }


        /// <summary>
        /// Returns/sets the printer form
        /// </summary>
        /// <returns>Returns/sets the printer form</returns>
        public virtual string PrinterForm
        {
            get
            {
                return m_printerForm;
            }
            set
            {
                m_printerForm = value;
                // This goes through the property rather than the field, so an empty or null form
                // leaves the flag undefined.
                this.IsPrinterFormDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of raster DPI has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of raster DPI has been defined</returns>
        public virtual bool IsRasterDPIDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRasterDPIDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRasterDPIDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets the dots per inch (DPI) to be used when printing raster images.
        /// </summary>
        /// <value>Returns/sets the dots per inch (DPI) to be used when printing raster images</value>
        public virtual double RasterDPI
        {
            get
            {
                return m_rasterDPI;
            }
            set
            {
                m_rasterDPI = value;
                m_isRasterDPIDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of raster quality has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of raster quality has been defined</returns>
        public virtual bool IsRasterQualityDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRasterQualityDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRasterQualityDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets a quality multiplier to be applied when printing raster data
        /// </summary>
        /// <value> Returns/sets a quality multiplier to be applied when printing raster data</value>
        public virtual double RasterQuality
        {
            get
            {
                return m_rasterQuality;
            }
            set
            {
                m_rasterQuality = value;
                m_isRasterQualityDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of raster contrast has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of raster contrast has been defined</returns>
        public virtual bool IsRasterContrastDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRasterContrastDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRasterContrastDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets contrast registers to use when processing raster
        /// </summary>
        /// <value>Returns/sets contrast registers to use when processing raster</value>
        public virtual double RasterContrast
        {
            get
            {
                return m_rasterContrast;
            }
            set
            {
                m_rasterContrast = value;
                m_isRasterContrastDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of raster brightness has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of raster brightness has been defined</returns>
        public virtual bool IsRasterBrightnessDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRasterBrightnessDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRasterBrightnessDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets brightness register to use when processing raster
        /// </summary>
        /// <value>Returns/sets brightness register to use when processing raster</value>
        public virtual double RasterBrightness
        {
            get
            {
                return m_rasterBrightness;
            }
            set
            {
                m_rasterBrightness = value;
                m_isRasterBrightnessDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of rasterized is defined.
        /// </summary>
        public virtual bool IsRasterizedDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRasterizedDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRasterizedDefined = value;
            }
        }


        /// <summary>
        /// Returns/if the Raster file will be defined.
        /// </summary>
        public virtual bool Rasterized
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_rasterized;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_rasterized = value;
                m_isRasterizedDefined = true;
            }
        }

        /// <summary>
        /// Returns whether or not the set of rescale has been defined.
        /// </summary>
        /// <returns>Whether or not the set of rescale has been defined</returns>
        public virtual bool IsRescaleDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRescaleDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)]  set
            {
                m_isRescaleDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets the rescale values. Null rescale X and Y values
        /// are considered as undefined.
        /// </summary>
        /// <returns>Returns/sets the rescale values</returns>
        public virtual DPoint2d Rescale
        {
            get
            {
                // A copy is returned, so changing the returned point does not change the stored
                // rescale.
                DPoint2d p2D = new DPoint2d(m_rescale.x, m_rescale.y);
                return p2D;
            }
            set
            {
                m_rescale.x = value.x;
                m_rescale.y = value.y;
                // The paired Rescale value and the separate RescaleX/RescaleY values exclude each
                // other. Setting the pair undefines both single axes.
                m_isRescaleDefined = true;
                // undefine rescale x and rescale y
                m_isRescaleXDefined = false;
                m_isRescaleYDefined = false;
            }
        }

        /// <summary>
        /// Returns whether or not the value of rescale X has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of rescale X has been defined</returns>
        public virtual bool IsRescaleXDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRescaleXDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRescaleXDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets x multiplier to apply rescaling data (to avoid a complex fraction)
        /// </summary>
        /// <value>Returns/sets x multiplier to apply rescaling data (to avoid a complex fraction)</value>
        public virtual double RescaleX
        {
            get
            {
                return m_rescaleX;
            }
            set
            {
                m_rescaleX = value;
                m_isRescaleXDefined = true;
                // Setting one axis undefines the paired Rescale. RescaleY is left as it was, so
                // both axes can be defined together.
                m_isRescaleDefined = false;

            }
        }


        /// <summary>
        /// Returns whether or not the value of rescale Y has been defined.
        /// </summary>
        public virtual bool IsRescaleYDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRescaleYDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRescaleYDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets the Y multiplier to apply when rescaling data (to avoid a complex fraction).
        /// </summary>
        public virtual double RescaleY
        {
            get
            {
                return m_rescaleY;
            }
            set
            {
                m_rescaleY = value;
                m_isRescaleYDefined = true;
                // Setting one axis undefines the paired Rescale. RescaleX is left as it was.
                m_isRescaleDefined = false;

            }
        }


        /// <summary>
        /// Returns whether or not the value of rotation has been defined.
        /// </summary>
        public virtual bool IsRotationDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isRotationDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isRotationDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets the property rotation.
        /// </summary>
        /// <value>Returns/sets the property rotation</value>
        public virtual double Rotation
        {
            get
            {
                return m_rotation;
            }
            set
            {
                m_rotation = value;
                m_isRotationDefined = true;
                // An explicit rotation replaces the fence alignment mode, so that mode is
                // undefined.
                m_isAutoFenceAlignModeDefined = false;
            }
        }


        /// <summary>
        /// Returns whether or not the value of scale is defined.
        /// </summary>
        public virtual bool IsScaleDefined
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_isScaleDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_isScaleDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets the property scale.
        /// </summary>
        /// <value>Returns/sets the property scale</value>
        public virtual PrintScale Scale
        {
            get
            {
                // A new PrintScale is returned, so callers cannot change the stored scale through
                // it.
                PrintScale scale = new PrintScale(m_scale.MasterUnits, m_scale.PaperUnits);
                return scale;
            }
            set
            {
                m_scale.MasterUnits = value.MasterUnits;
                m_scale.PaperUnits = value.PaperUnits;

                // Scale, the size values and percent-of-max-size are alternative ways to size the
                // print. Defining one undefines the others.
                m_isScaleDefined = true;
                m_isMaximizeDefined = false;
                m_isSizeXDefined = false;
                m_isSizeYDefined = false;
                m_isPercentMaxSizeDefined = false;
            }
        }


        /// <summary>
        /// Returns whether or not the value of size X is defined.
        /// </summary>
        /// <returns> Returns whether or not the value of size X is defined.</returns>
        public virtual bool IsSizeXDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isSizeXDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isSizeXDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets the desired X size of the final plotted image.
        /// </summary>
        /// <value>Returns/sets the desired X size of the final plotted image.</value>
        public virtual double SizeX
        {
            get
            {
                return m_sizeX;
            }
            set
            {
                m_sizeX = value;
                m_isSizeXDefined = true;
                // Only one size axis can be defined at a time. Setting X undefines Y, along with
                // scale and percent-of-max-size.
                m_isMaximizeDefined = false;
                m_isSizeYDefined = false;
                m_isScaleDefined = false;
                m_isPercentMaxSizeDefined = false;
            }
        }


        /// <summary>
        /// Returns whether or not the value of size Y is defined.
        /// </summary>
        /// <returns> Returns whether or not the value of size Y is defined</returns>
        public virtual bool IsSizeYDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isSizeYDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isSizeYDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets the desired Y size of the final plotted image.
        /// </summary>
        /// <value>Returns/sets the desired Y size of the final plotted image</value>
        public virtual double SizeY
        {
            get
            {
                return m_sizeY;
            }
            set
            {
                m_sizeY = value;
                m_isSizeYDefined = true;
                // Setting Y undefines X, along with scale and percent-of-max-size.
                m_isMaximizeDefined = false;
                m_isSizeXDefined = false;
                m_isScaleDefined = false;
                m_isPercentMaxSizeDefined = false;
            }
        }


        /// <summary>
        /// Returns whether or not the value of percent max size has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of percent max size has been defined</returns>
        public virtual bool IsPercentMaxSizeDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isPercentMaxSizeDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isPercentMaxSizeDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets percent of max size for final display
        /// </summary>
        /// <value>Returns/sets percent of max size for final display</value>
        public virtual double PercentMaxSize
        {
            get
            {
                return m_percentMaxSize;
            }
            set
            {
                // The accepted range is greater than 0 and up to and including 100. For example,
                // 100 is accepted, while 0 and 100.5 throw. A rejected value leaves the stored
                // value and all flags unchanged.
                if (value > 0 && value <= 100)
                {
                    m_percentMaxSize = value;
                    m_isPercentMaxSizeDefined = true;
                    m_isMaximizeDefined = false;
                    m_isSizeXDefined = false;
                    m_isSizeYDefined = false;
                    m_isScaleDefined = false;
                }
                else
                {
                    throw ThrowingPolicy.Apply(new ArgumentOutOfRangeException());
                }
            }
        }


        /// <summary>
        /// Returns whether or not the value of source file path is defined.
        /// </summary>
        /// <returns>Returns whether or not the value of source file path is defined</returns>
        public virtual bool IsSourceFilePathDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isSourceFilePathDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                // Only null counts as missing here. Unlike the printer form and view names, an
                // empty path can be marked defined.
                bool setValue = true;
                m_isSourceFilePathDefined = value;
                // if the user is trying to set source file path as defined
                // source file path should also be defined, otherwise the source file path
                // will be defined but the value of the property will remain empty
                if (value == setValue && m_sourceFilePath == null)
                {
                    // undefine the source file path if there is no value assigned to it.
                    m_isSourceFilePathDefined = false;
                }
            }
        }


        /// <summary>
        /// Returns/sets the source file name.
        /// </summary>
        /// <value> Returns/sets the source file name</value>
        public virtual string SourceFilePath
        {
            get
            {
                return m_sourceFilePath;
            }
            set
            {
                m_sourceFilePath = value;
                m_isSourceFilePathDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of units is defined.
        /// </summary>
        public virtual bool IsUnitsDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isUnitsDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isUnitsDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets working units of the current print.
        /// </summary>
        /// <value>Returns/sets working units of the current print</value>
        public virtual Units Units
        {
            get
            {
                return m_units;
            }
            set
            {
                m_units = value;
                m_isUnitsDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of use view background color for render is defined.
        /// </summary>
        public virtual bool IsUseViewBackgroundColorForRenderDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isUseViewBackgroundColorForRenderDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isUseViewBackgroundColorForRenderDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets whether or not to update the background color to <i>WHITE</i> or <i>BLACK</i> for the <i>RENDERED VIEW</i>
        ///     before printing takes place. The print engine saves the background color of the modified
        ///     <i>VIEW</i> before printing and then restores it after printing successfully completes.
        /// </summary>
        /// <value>Return/sets whether or not to update background color</value>
        public virtual bool UseViewBackgroundColorForRender
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_useViewBackgroundColorForRender;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_useViewBackgroundColorForRender = value;
                m_isUseViewBackgroundColorForRenderDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of update name is defined.
        /// </summary>
        public virtual bool IsUpdateNameDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isUpdateNameDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                // Marking the flag true also forces m_updateName to true. Marking it false leaves
                // the value unchanged.
                bool setValue = true;
                m_isUpdateNameDefined = value;
                if (value == setValue)
                {
                    m_updateName = true;

                }
            }
        }


        /// <summary>
        /// Returns/sets whether or not to update print definition's name with the placed print's name
        ///     property. The default is true if the print definition is a <i>LINK</i> print definition and
        ///     false otherwise. Once the value is set, the IsDefined property will be set to true automatically.
        /// </summary>
        public virtual bool UpdateName
        {
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_updateName = value;
                // The defined flag follows the value, so assigning false also undefines the
                // setting. This differs from most setters in the class, which always mark the
                // value defined.
                m_isUpdateNameDefined = value;
            }
        }


        /// <summary>
        /// Returns whether or not the value of update from source is defined.
        /// </summary>
        public virtual bool IsUpdateFromSourceDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isUpdateFromSourceDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                bool setValue = true;
                m_isUpdateFromSourceDefined = value;
                if (value == setValue)
                {
                    // m_updateFromSource will always be true when this property is true
                    m_updateFromSource = true;
                }
            }
        }


        /// <summary>
        /// Returns/sets whether or not to update print definition settings with design file on next print
        /// </summary>
        /// <value>Returns/sets whether or not to update print definition settings</value>
        public virtual bool UpdateFromSource
        {
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_updateFromSource = value;
                // The defined flag follows the value, so assigning false also undefines the
                // setting.
                m_isUpdateFromSourceDefined = value;
            }
        }


        /// <summary>
        /// Returns whether or not the value of window view number or view name is defined.
        /// </summary>
        /// <returns>Returns whether or not the value of window view number or view name is defined.</returns>
        public virtual bool IsViewDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                // A view counts as defined when it is selected by either number or name. Setting
                // true here does nothing; only false has an effect, and it clears both.
                return (m_isViewNumberDefined || m_isViewNameDefined);
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                if (!(value))
                {
                    // this means to explicitly undefine window view
                    m_isViewNumberDefined = false;
                    m_isViewNameDefined = false;
                }
            }
        }


        /// <summary>
        /// Returns whether or not the value of window view number is defined.
        /// </summary>
        /// <returns>Returns whether or not the value of window view number is defined</returns>
        public virtual bool IsViewNumberDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isViewNumberDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                bool setValue = true;
                m_isViewNumberDefined = value;
                // if the user is trying to set window view number as defined
                // window number should also be valid, otherwise the window view number
                // will be defined but the value of the property will remain invalid
                if (value == setValue)
                {
                    // A view number is valid only from 1 through 8. Outside that range the number
                    // flag stays false even when true is requested.
                    int winNum = m_viewNumber;
                    if (winNum < 1 || winNum > 8)
                    {
                        // undefine the window number if there is no valid value assigned to it.
                        m_isViewNumberDefined = false;
                    }
                }
            }
        }


        /// <summary>
        /// Returns/sets the oredering number of the view to use when printing. Setting ViewNumber
        ///     will mark IsViewNumberDefined as true, and undefine IsViewNameDefined.
        /// </summary>
        /// <value>Returns/sets the oredering number of the view to use when printing.
        /// This should be 1 through 8.</value>
        public virtual int ViewNumber
        {
            get
            {
                return m_viewNumber;
            }
            set
            {
                m_viewNumber = value;
                // This goes through the property so the 1..8 check runs. The name flag is cleared
                // only if the number turned out valid, so an invalid number leaves an existing
                // name selection in place.
                this.IsViewNumberDefined = true;
                if (m_isViewNumberDefined)
                {
                    // only one of either window number or window name can be used to select a view
                    m_isViewNameDefined = false;
                }
            }
        }


        /// <summary>
        /// Returns whether or not the value of window view name is defined.
        /// </summary>
        /// <returns> Returns whether or not the value of window view name is defined</returns>
        public virtual bool IsViewNameDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isViewNameDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                bool setValue = true;
                m_isViewNameDefined = value;
                // if the user is trying to set window view name as defined
                // window name should also be defined, otherwise the window view name
                // will be defined but the value of the property will remain empty
                if (value == setValue)
                {
                    if (m_viewName == null || m_viewName.Length == 0)
                    {
                        // undefine the window name if there is no value assigned to it.
                        m_isViewNameDefined = false;
                    }
                }
            }
        }


        /// <summary>
        /// Returns/sets window view name to use when printing. Setting ViewName will
        ///     mark IsViewNameDefined as true, and undefine IsViewNumberDefined.
        /// </summary>
        /// <value>Returns/sets window view name to use when printing</value>
        public virtual string ViewName
        {
            get
            {
                return m_viewName;
            }
            set
            {
                m_viewName = value;
                // This goes through the property so a null or empty name stays undefined. In that
                // case any existing number selection is kept.
                this.IsViewNameDefined = true;
                if (m_isViewNameDefined)
                {
                    // only one of either window number or window name can be used to select a view
                    m_isViewNumberDefined = false;
                }
            }
        }


        /// <summary>
        /// Returns whether or not the value of view group name is defined.
        /// </summary>
        /// <returns>Returns whether or not the value of view group name is defined</returns>
        public virtual bool IsViewGroupNameDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isViewGroupNameDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                bool setValue = true;
                m_isViewGroupNameDefined = value;
                // if the user is trying to set view group name as defined
                // view group name should also be defined, otherwise the view group name
                // will be defined but the value of the property will remain empty
                if (value == setValue)
                {
                    if (m_viewGroupName == null || m_viewGroupName.Length == 0)
                    {
                        // undefine the view group name if there is no value assigned to it.
                        m_isViewGroupNameDefined = false;
                    }
                }
            }
        }


        /// <summary>
        /// Returns/sets the name of the group of views used in the cell when printed as a Named Boundary;
        ///     <para>Use View group "Standard" to display all standard mstn views.</para>
        /// </summary>
        /// <value>Returns/sets the name of the group of views used in the cell when printed as a Named Boundary</value>
        public virtual string ViewGroupName
        {
            get
            {
                return m_viewGroupName;
            }
            set
            {
                m_viewGroupName = value;
                // This goes through the property so a null or empty group name leaves the flag
                // false.
                this.IsViewGroupNameDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of no user work space has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of no user work space has been defined</returns>
        public virtual bool IsNoUserWorkspaceDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isNoUserWorkspaceDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isNoUserWorkspaceDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets whether or not to not process the User workspace (All files in \MicroStation\Workspace directory)
        /// </summary>
        /// <value>Returns/sets whether or not to use the workspace directory</value>
        public virtual bool NoUserWorkspace
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_noUserWorkspace;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_noUserWorkspace = value;
                m_isNoUserWorkspaceDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of user work space has been defined.
        /// </summary>
        /// <returns>Returns whether or not the value of user work space has been defined</returns>
        public virtual bool IsUserWorkspaceDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isUserWorkspaceDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                // if the user is trying to set the IsDefined flag to true
                // and did not assign a value to the property, it will not
                // undefine this property. 
                // empty value + defined = empty value
                m_isUserWorkspaceDefined = value;

            }
        }


        /// <summary>
        /// Returns/sets the name of the <i>USER</i> workspace to use for the design file.
        ///     Setting UserWorkspace will mark IsUserWorkspaceDefined as true.
        /// </summary>
        /// <value>Returns/sets the name of the <i>USER</i> workspace to use</value>
        public virtual string UserWorkspace
        {
            get
            {
                return m_userWorkspace;
            }
            set
            {
                m_userWorkspace = value;
                m_isUserWorkspaceDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of no project work space is defined.
        /// </summary>
        /// <returns>Returns whether or not the value of no project work space is defined</returns>
        public virtual bool IsNoProjectWorkspaceDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isNoProjectWorkspaceDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_isNoProjectWorkspaceDefined = value;
            }
        }


        /// <summary>
        /// Returns/sets whether or not to use the project's workspace
        /// </summary>
        /// <value>Returns/sets whether or not to use the project's workspace</value>
        public virtual bool NoProjectWorkspace
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_noProjectWorkspace;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                m_noProjectWorkspace = value;
                m_isNoProjectWorkspaceDefined = true;
            }
        }


        /// <summary>
        /// Returns whether or not the value of project work space is defined.
        /// </summary>
        /// <returns>Returns whether or not the value of project work space is defined</returns>
        public virtual bool IsProjectWorkspaceDefined
        {
            [return: MarshalAs(UnmanagedType.U1)] get
            {
                return m_isProjectWorkspaceDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)] set
            {
                // if the user is trying to set the IsDefined flag to true
                // and did not assign a value to the property, it will not
                // undefine this property. 
                // empty value + defined = empty value
                m_isProjectWorkspaceDefined = value;

            }
        }

       
        /// <summary>
        /// Returns/sets the name of the <i>PROJECT</i> workspace to use for the design file.
        ///     Setting ProjectWorkspace will mark IsProjectWorkspaceDefined as true;
        /// </summary>
        /// <value>Returns/sets the name of the <i>PROJECT</i> workspace to use.</value>
        public virtual string ProjectWorkspace
        {
            get
            {
                return m_projectWorkspace;
            }
            set
            {
                m_projectWorkspace = value;
                m_isProjectWorkspaceDefined = true;
            }
        }

        /// <summary>
        /// Returns whether or not the value of  Print def cration from model mode is defined.
        /// </summary>
        /// <returns>Returns whether or not the value of Print def cration from model mode is defined</returns>
        public virtual bool IsPrintDefsCreationFromModelModeDefined
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_isPrintDefsCreationFromModelModeDefined;
            }
            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                m_isPrintDefsCreationFromModelModeDefined = value;
            }
        }
        /// <summary>
        /// Returns/Sets print def cration from model mode setting 
        /// </summary>
        /// <returns>Returns/Sets print def cration from model mode setting </returns>
        public virtual PrintDefsCreationFromModelMode PrintDefsCreationFromModelMode
        {
            get
            {
                return m_printDefsCreationFromModelMode;
            }
            set
            {
                m_printDefsCreationFromModelMode = value;
                m_isPrintDefsCreationFromModelModeDefined = true;
            }
        }

        /// <summary>
        /// Returns a list of strings corresponding to print settings
        ///     that have not been processed. Sometimes, the Bentley Print Engine
        ///     may not understand different print settings described in the saved prd files.
        ///     This property returns a list of reminder for the users that are still being
        ///     stored in the prd files but weren't processed by the PrintDevice.
        /// </summary>
        /// <returns>Returns a list of strings corresponding to print settings that have not been processed</returns>
        public virtual IList<string> UnprocessedItems
        {
            get
            {
                // This returns the stored list itself, so a caller's changes affect this section.
                return m_unprocessedItems;
            }
        }

        //***********************************************************************
        // Public Methods
        //***********************************************************************
        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeAutoArea(ICadPrintStyleSection inSection)
        {
            // Merge rule shared by every Merge method here: a lower or equal owner type number
            // wins, so the incoming value replaces a defined local value only when owner <=
            // requestor. An undefined local value is always filled from a defined incoming one.
            // AutoArea and fence points exclude each other, so taking the incoming AutoArea also
            // clears the local fence points.
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsAutoAreaDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    // Both sections define AutoArea, so the owner/requestor order alone decides
                    // which one is kept.
                    if (IsAutoAreaDefined)
                    {
                        // On equal types the incoming section wins. For example, owner 2 and
                        // requestor 2 take the incoming AutoArea.
                        if (owner <= requestor)
                        {
                            AutoArea = inSection.AutoArea;
                            // clear any existing fence points and mark as undefined
                            // we only want to use the auto area in this case
                            FencePoints.Clear();
                            // The flag has to be cleared as well as the list. Otherwise a later
                            // MergeFencePoints would treat the empty list as a defined local value
                            // that blocks lower-priority fence points.
                            IsFencePointsDefined = false;
                        }
                          
                    }
                    else
                    {
                        // keep existing fence points only when they take precedence
                        if (owner <= requestor || IsFencePointsDefined == false)
                        {
                            AutoArea = inSection.AutoArea;
                            // clear any existing fence points and mark as undefined
                            // we only want to use the auto area in this case
                            FencePoints.Clear();
                            IsFencePointsDefined = false;
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeApplyColorModeToRaster(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsApplyColorModeToRasterDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsApplyColorModeToRasterDefined)
                    {
                        if (owner <= requestor)
                            ApplyColorModeToRaster = inSection.ApplyColorModeToRaster;
                    }
                    else
                        ApplyColorModeToRaster = inSection.ApplyColorModeToRaster;
                }
            }
        }


        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeAutoFenceAlignMode(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsAutoFenceAlignModeDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsAutoFenceAlignModeDefined)
                    {
                        if (owner <= requestor)
                            AutoFenceAlignMode = inSection.AutoFenceAlignMode;
                    }
                    else
                        AutoFenceAlignMode = inSection.AutoFenceAlignMode;
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeBorderComment(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsBorderCommentDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsBorderCommentDefined)
                    {
                        if (owner <= requestor)
                            BorderComment = inSection.BorderComment;
                    }
                    else
                        BorderComment = inSection.BorderComment;
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeColorMode(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsColorModeDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsColorModeDefined)
                    {
                        if (owner <= requestor)
                            ColorMode = inSection.ColorMode;
                    }
                    else
                        ColorMode = inSection.ColorMode;
                }
            }
        }





        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeCustomProperties(ICadPrintStyleSection inSection)
        {
            int i, owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsCustomPropertiesDefined)
                {
                    // When local custom properties are undefined, any local entries are dropped
                    // and replaced by clones of the incoming list.
                    if (!IsCustomPropertiesDefined)
                    {
                        CustomProperties.Clear();
                        foreach (SettingsCustomProperty itemCust in inSection.CustomProperties)
                        {
                            CustomProperties.Add((SettingsCustomProperty)itemCust.Clone());
                        }
                    }
                    else
                    {
                        owner   = (int)(m_owner.Type);
                        requestor = (int)(inSection.Settings.Type);
                        // Both sections define custom properties, so the lists are joined rather
                        // than one replacing the other. The higher-priority owner's entries stay
                        // at the end, and the lower-priority incoming entries go in front.
                        if (owner > requestor)
                        {
                            // Walking backwards while inserting at index 0 keeps the incoming
                            // order. For example, incoming [a,b] and local [x] give [a,b,x].
                            for (i = inSection.CustomProperties.Count - 1; i >= 0; i--)
                            {
                                SettingsCustomProperty prop = inSection.CustomProperties[i];
                                CustomProperties.Insert(0, (SettingsCustomProperty)prop.Clone());
                            }
                        }
                        else
                        {
                            // When the incoming section has equal or higher priority, its entries
                            // are appended after the local ones. For example, local [x] and
                            // incoming [a,b] give [x,a,b].
                            foreach (SettingsCustomProperty itemCust in inSection.CustomProperties)
                            {
                                CustomProperties.Add((SettingsCustomProperty)itemCust.Clone());
                            }
                        }
                    }
                    // This runs on every path where the incoming section defines custom
                    // properties, including the path that replaces the list.
                    SetCustomPropertiesModified();
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeDesignAreaMode(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsDesignAreaModeDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsDesignAreaModeDefined)
                    {
                        if (owner <= requestor)
                            DesignAreaMode = inSection.DesignAreaMode;
                    }
                    else
                        DesignAreaMode = inSection.DesignAreaMode;
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeAutoCenter(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsAutoCenterDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsAutoCenterDefined)
                    {
                        if (owner <= requestor)
                            AutoCenter = inSection.AutoCenter;
                    }
                    else
                        AutoCenter = inSection.AutoCenter;
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeMirrorAboutX(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsMirrorAboutXDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsMirrorAboutXDefined)
                    {
                        if (owner <= requestor)
                            MirrorAboutX = inSection.MirrorAboutX;
                    }
                    else
                        MirrorAboutX = inSection.MirrorAboutX;
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeMirrorAboutY(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsMirrorAboutYDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsMirrorAboutYDefined)
                    {
                        if (owner <= requestor)
                            MirrorAboutY = inSection.MirrorAboutY;
                    }
                    else
                        MirrorAboutY = inSection.MirrorAboutY;
                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeFencePoints(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsFencePointsDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    // don't use the fence coords if we're using the auto area
                    if (IsFencePointsDefined == false)
                    {
                        if ((owner > requestor) && (IsAutoAreaDefined == true))
                            return;
                    }
                    else
                    {
                        // Defined local fence points are replaced only when the incoming section
                        // has equal or higher priority.
                        if (owner > requestor)
                            return;
                    }

                    // The list is replaced as a whole, not merged point by point. Items are cloned
                    // so the two sections never share point objects.
                    FencePoints.Clear();

                    foreach (PointMuSuPu item in inSection.FencePoints)
                    {
                        FencePoints.Add((PointMuSuPu)item.Clone());
                    }

                    // This is called after the list is changed, so whatever SetFencePointsModified
                    // records reflects the new point set.
                    SetFencePointsModified();
                    // The origin flag travels with the points it applies to. Copying the points
                    // without it could read them against a different origin.
                    IgnoreGlobalOriginForFencePoints = inSection.IgnoreGlobalOriginForFencePoints;
                    // Taking fence points makes the area come from the fence, so AutoArea is
                    // undefined to keep the two exclusive.
                    IsAutoAreaDefined = false;


                }
            }
        }

        /// <summary>
        /// Merges the settings in the specified print style section.
        /// </summary>
        public void MergeNoLevelOverrides(ICadPrintStyleSection inSection)
        {
            int owner, requestor;
            if (inSection != null)
            {
                if (inSection.IsNoLevelOverridesDefined)
                {
                    owner = (int)(m_owner.Type);
                    requestor = (int)(inSection.Settings.Type);
                    if (IsNoLevelOverridesDefined)
                    {
                        if (owner <= requestor)
                            NoLevelOverrides = inSection.NoLevelOverrides;
                    }
                    else
                        NoLevelOverrides = inSection.NoLevelOverrides;
                }
            }
        }
        #endregion
    }
}
