/*
 * Models a surveyed point in a MicroStation model as one symbol cell plus three text labels (name,
 * elevation and description), and keeps the drawn elements, the point's own settings, its binary
 * construction data and its EC instance in step. Settings come in through the full constructor or,
 * for stored points, through SerializeIn. DrawPoint builds unattached COM elements, while
 * DrawPoint2 places the elements in the model and records their element ids. SetAnnotationFlags,
 * SetElementsVisibility, UpdateTextsIfChanged and SetLabelText later use those ids to find the
 * elements again. Edits come back through UpdateCellIfChanged, UpdateTextsIfChanged,
 * UpdateFromStyle and UpdateIfECPropertyChanged.
 */
using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
using SysaNix;
using TortaTix;
using Bentley.topoGRAPH.Core;
using CPGraphic;
using CPGraphic.Document;
using Bentley.topoGRAPH.Support;

using TG = TortaTix.Point.CPPoint3D;
using System.Drawing;
using Bentley.Geometry;
using Bentley.ECObjects.Instance;
using Bentley.MicroStation.InteropServices;
using Bentley.EC.Persistence;
using TortaTix.BasicObjects;
using TortaTix.Point;
using CPGraphic.Style;
using Bentley.ECObjects.Schema;
using System.Threading;
using System.Globalization;
using System.IO;
using Bentley.MicroStation.Elements;

namespace Bentley.topoGRAPH.ObjectCreation
{
    /// <summary>
    /// A point object whose symbol cell id is held in the inherited ElementId and whose label ids
    /// are held in NameElementId, ElevationElementId and DescriptionElementId; the label ids stay
    /// meaningful only after DrawPoint2 or SerializeIn has filled them.
    /// </summary>
    public class CPTGPoint : CPTGMicrostationObject
    {
        #region Properties
        /// <summary>
        /// Tags this object's construction data as a point; GetAllPoints asks the model for
        /// elements carrying this same type value.
        /// </summary>
        public override topoGRAPH_CONSTRUCTIONDATATYPE ConstructionDataType
        {
            get
            {
                return topoGRAPH_CONSTRUCTIONDATATYPE.Point;
            }
        }
        /// <summary>
        /// Document style defining all the properties related with the point symbol and labels.
        /// </summary>
        private CPStylePointStyle PointStyle
        {
            get
            {
                // Looked up again on every access by the current StyleName in the current
                // project's default drawing document, so changing StyleName changes what this
                // returns; a style of another kind makes the cast throw.
                return (CPStylePointStyle)AppCfg.Instance.CurrentProjectDoc.DefaultDrawingDoc.GetStyle(StyleType.PointStyle, StyleName); ;
            }
        }
        /// <summary>
        /// Encapsulated CPPoint with the point geometric data
        /// </summary>
        public CPPoint GeomPoint { get; set; }
        /// <summary>
        /// Point's origin in COM Point3d format
        /// </summary>
        public Bentley.Interop.MicroStationDGN.Point3d Origin
        {
            get
            {
                // Built fresh from GeomPoint on each call, so it always reflects the latest
                // coordinates, including after UpdateCellIfChanged.
                return comApp.Point3dFromXYZ(GeomPoint.Origin.X, GeomPoint.Origin.Y, GeomPoint.Origin.Z);
            }
        }
        #region CPTGPoint=>Properties to manage cell, name and description text element
        /// <summary>
        /// Cell name.
        /// </summary>
        public string CellName { get; set; }
        /// <summary>
        /// Defines if the cell should be visible or not.
        /// </summary>
        public bool ShowSymbol { get; set; }
        /// <summary>
        /// Cell scale.
        /// </summary>
        public double SymbolScale { get; set; }
        /// <summary>
        /// Cell rotation.
        /// </summary>
        public double SymbolRotation { get; set; }
        /// <summary>
        /// Cell color.
        /// </summary>
        public Color SymbolColor { get; set; }
        /// <summary>
        /// ElementId of the name text element instance on the modelref.
        /// </summary>
        public ulong NameElementId { get; set; }
        /// <summary>
        /// Defines if the name label should be visible or not.
        /// </summary>
        public bool ShowName { get; set; }
        /// <summary>
        /// Name label string (MicroStation text element).
        /// </summary>
        public string NameText { get; set; }
        /// <summary>
        /// Name label text style name.
        /// </summary>
        public string NameTextStyleName { get; set; }
        /// <summary>
        /// Name label horizontal displacement in relation to the origin.
        /// </summary>
        public double NameHorizontalDisplacement { get; set; }
        /// <summary>
        /// Name label vertical displacement in relation to the origin.
        /// </summary>
        public double NameVerticalDisplacement { get; set; }
        /// <summary>
        /// ElementId of the elevation/Z text element instance on the modelref.
        /// </summary>
        public ulong ElevationElementId { get; set; }
        /// <summary>
        /// Defines if the elevation label should be visible or not.
        /// </summary>
        public bool ShowElevation { get; set; }
        /// <summary>
        /// Elevation/Z label string (MicroStation text element).
        /// </summary>
        public string ElevationText { get; set; }
        /// <summary>
        /// Elevation label text style name.
        /// </summary>
        public string ElevationTextStyleName { get; set; }
        /// <summary>
        /// Decimal places when showing the elevation text.
        /// </summary>
        public int ElevationDecimals { get; set; }
        /// <summary>
        /// Defines if decimal separator should be shown or not.
        /// </summary>
        public bool ElevationSeparator { get; set; }
        /// <summary>
        /// Elevation label horizontal displacement in relation to the origin.
        /// </summary>
        public double ElevationHorizontalDisplacement { get; set; }
        /// <summary>
        /// Elevation label vertical displacement in relation to the origin.
        /// </summary>
        public double ElevationVerticalDisplacement { get; set; }
        /// <summary>
        /// ElementId of the point description (point's observation) text element instance on the modelref.
        /// </summary>
        public ulong DescriptionElementId { get; set; }
        /// <summary>
        /// Defines if the description should be visible or not.
        /// </summary>
        public bool ShowDescription { get; set; }
        /// <summary>
        /// Point description text.
        /// </summary>
        public string DescriptionText { get; set; }
        /// <summary>
        /// Description text style name.
        /// </summary>
        public string DescriptionTextStyleName { get; set; }
        /// <summary>
        /// Description label horizontal displacement in relation to the origin.
        /// </summary>
        public double DescriptionHorizontalDisplacement { get; set; }
        /// <summary>
        /// Description label vertical displacement in relation to the origin.
        /// </summary>
        public double DescriptionVerticalDisplacement { get; set; }
        #endregion
        #endregion
        #region Constructors
        /// <summary>
        /// Creates a point from its geometric data, symbol and label settings.
        /// </summary>
        /// <param name="graphDoc">CPGraphDoc document (from a project)</param>
        /// <param name="geomPoint">TortaTix.BasicObjects.CPPoint with the point geometric data</param>
        /// <param name="pointElementSettings">PointElementSettings with the relevant point symbol and labels information</param>
        /// <param name="pointElementData">PointElementData with the point's coordinates, name and description</param>
        public CPTGPoint(CPGraphDoc graphDoc, CPPoint geomPoint, PointElementSettings pointElementSettings, PointElementData pointElementData, ITGModel model, string styleName)
            : base(styleName, graphDoc)
        {
            Model = model;
            // GeomPoint is built from the given point, and its origin is then overwritten by the
            // coordinates in pointElementData, so those coordinates win over geomPoint's own
            // origin.
            GeomPoint=new CPPoint(geomPoint);
            GeomPoint.Origin.SetPoint(pointElementData.X, pointElementData.Y, pointElementData.Z);
            //Symbol (cell) settings
            ShowSymbol = pointElementSettings.PointVisible;
            CellName = pointElementSettings.PointCellName;
            SymbolScale = pointElementSettings.PointScale;
            SymbolRotation = pointElementSettings.PointRotation;
            SymbolColor = pointElementSettings.PointColor;
            //Name label settings
            ShowName = pointElementSettings.NameVisible;
            NameText = pointElementData.Name;
            NameTextStyleName = pointElementSettings.NameTextStyleName;
            NameHorizontalDisplacement = pointElementSettings.NameDisplacementX;
            NameVerticalDisplacement = pointElementSettings.NameDisplacementY;
            //Elevation/Z label settings
            ShowElevation = pointElementSettings.ElevationVisible;
            ElevationTextStyleName = pointElementSettings.ElevationTextStyleName;
            ElevationDecimals = pointElementSettings.ElevationDecimalPlaces;
            ElevationSeparator = pointElementSettings.ElevationShowSeparator;
            ElevationHorizontalDisplacement = pointElementSettings.ElevationDisplacementX;
            ElevationVerticalDisplacement = pointElementSettings.ElevationDisplacementY;
            // ElevationText is produced once here from Z; later changes to the origin or to the
            // decimals do not regenerate it within this class.
            ElevationText = GenerateElevationText();
            //Point's observation (description) label settings
            ShowDescription = pointElementSettings.DescriptionVisible;
            DescriptionText = pointElementData.Description;
            DescriptionTextStyleName = pointElementSettings.DescriptionTextStyleName;
            DescriptionHorizontalDisplacement = pointElementSettings.DescriptionDisplacementX;
            DescriptionVerticalDisplacement = pointElementSettings.DescriptionDisplacementY;
        }

        /// <summary>
        /// Creates an empty CPTGPoint (document style is still needed to be set before calling Save())
        /// </summary>
        public CPTGPoint()
        {
            // Only the style name is set; GetAllPoints and ReadConstructionData fill everything
            // else through Model and ReadFromMemory right after construction.
            StyleName="";
        }
      
        #endregion
        #region Public Methods
        /// <summary>
        /// Returns all the points on the DGN file in CPTGPoint format using the provided model.
        /// </summary>
        /// <returns>IList<CPTGPoint> with all CPTGPoints</returns>
        public static IList<CPTGPoint> GetAllPoints(ITGModel model)
        {
            // Collects one CPTGPoint per element id that the model reports as carrying point
            // construction data; the returned list is empty when the model has none.
            IList<CPTGPoint> points = new List<CPTGPoint>();
            //get element ids
            IList<ulong> ids = model.Elements.GetElementsWithConstructionData(topoGRAPH_CONSTRUCTIONDATATYPE.Point);
            byte[] data;
            CPTGPoint p;
            foreach (ulong id in ids)
            {
                // The raw bytes are the SerializeOut layout stored as an XAttribute on the
                // element.
                data = TGXAttribute.ReadConstructionData(model, id);
                // Ids whose data is missing or zero-length are skipped, so the result can hold
                // fewer points than the id list.
                if (data != null && data.Length > 0)
                {
                    p = new CPTGPoint();
                    // Model is set before ReadFromMemory so that the loaded point can later reach
                    // its model when it draws or updates elements.
                    p.Model = model;
                    p.ReadFromMemory(data);
                    points.Add(p);
                }
            }
            return points;
        }

        /// <summary>
        /// Builds the symbol and the three labels as COM elements, converts the symbol to a graphic
        /// cell, puts all four on one level and returns them together.
        /// </summary>
        public PointElementSubElementsCOM DrawPoint()
        {
            //Create the symbol element
            CellElement symbolElement = DrawSymbol();
            //Create the name element
            TextElement nameElement = DrawName();
            //Create the description element
            TextElement descriptionElement = DrawDescription();
            //Create the elevation description element
            TextElement elevationDescription = DrawElevation();
            //Convert the symbol into a MicroStation generic cell
            symbolElement.ConvertToGraphicCell();
            //Set the correct level on each subelement
            Level level = LevelHelper.GetLevel(comApp.ActiveDesignFile, LevelName);
            // When no level named LevelName exists in the active design file, the active level is
            // used, so every element always gets some level.
            if (level == null)
            {
                level = LevelHelper.GetActiveLevel(comApp.ActiveDesignFile);
            }
            symbolElement.Level = level;
            nameElement.Level = level;
            descriptionElement.Level = level;
            elevationDescription.Level = level;
            // The constructor takes the elements in the order symbol, name, elevation,
            // description, which differs from the order in which they were created above.
            return new PointElementSubElementsCOM(symbolElement, nameElement, elevationDescription, descriptionElement);
        }

        /// <summary>
        /// Creates the symbol cell at the point's origin, scaled and rotated as set, with its
        /// hidden flag driven by ShowSymbol.
        /// </summary>
        public CellElement DrawSymbol()
        {
            Point3d origin = comApp.Point3dFromXYZ(GeomPoint.Origin.X, GeomPoint.Origin.Y, GeomPoint.Origin.Z);
            // The same factor scales X and Y, while Z is kept at 1, so a SymbolScale of 2 gives a
            // scale of (2, 2, 1).
            Point3d scale = comApp.Point3dFromXYZ(SymbolScale, SymbolScale, 1);
            // Axis 2 is the Z axis, so the cell is turned within the XY plane by SymbolRotation.
            Matrix3d rotation = comApp.Matrix3dFromAxisAndRotationAngle(2, SymbolRotation);
            CellElement cell = comApp.CreateCellElement2(CellName, ref origin, ref scale, false, ref rotation);
            // The System.Drawing color is converted through the model into the numeric color that
            // a MicroStation element uses.
            cell.Color = (int)Bentley.topoGRAPH.Core.Utilities.ColorFromSystem(Model, SymbolColor);

            cell.IsHidden = !ShowSymbol;
            return cell;
        }
        /// <summary>
        /// Places the cell and then the three labels directly into the model and stores their
        /// element ids; it returns false, placing nothing more, when the cell placement reports id
        /// 0.
        /// </summary>
        public bool DrawPoint2()
        {
            //Create the symbol element
            uint symbolElementId = Bentley.topoGRAPH.Core.Utilities.PlaceCell(Model, GeomPoint.Origin, CellName, SymbolScale, SymbolRotation, SymbolColor);
            if (symbolElementId > 0)
            {
                // The cell id becomes this object's ElementId, which SetAnnotationFlags,
                // SetElementsVisibility, SaveTextDataToMemory and UpdateElevationTextOnECInstance
                // use to reach the symbol.
                ElementId = symbolElementId;
                //Create the name element
                TG nameOrigin = new TG(GeomPoint.Origin.X + PaperToWorld(NameHorizontalDisplacement), GeomPoint.Origin.Y + PaperToWorld(NameVerticalDisplacement), GeomPoint.Origin.Z);
                TextStyle nameTextStyle = TextStyleHelper.GetTextStyle(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile, NameTextStyleName);
                if (nameTextStyle == null)
                {
                    // A missing name style only produces an informational message naming that
                    // style, and the label is still placed with the lookup result.
                    Bentley.MicroStation.Application.MessageCenter.ShowInfoMessage(string.Format("Estilo de texto '{0}' não encontrado.", NameTextStyleName), "", false);
                }
                // The returned id is stored so that later visibility, annotation and text updates
                // can find this label.
                NameElementId = Bentley.topoGRAPH.Core.Utilities.PlaceText(Model, nameOrigin, NameText, nameTextStyle, 0); ;
                //Create the elevation text element
                TG elevationOrigin = new TG(GeomPoint.Origin.X + PaperToWorld(ElevationHorizontalDisplacement), GeomPoint.Origin.Y + PaperToWorld(ElevationVerticalDisplacement), GeomPoint.Origin.Z);
                // The elevation and description styles are looked up the same way as the name
                // style, but no message is shown when either one is not found.
                TextStyle elevationTextStyle = TextStyleHelper.GetTextStyle(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile, ElevationTextStyleName);
                ElevationElementId = Bentley.topoGRAPH.Core.Utilities.PlaceText(Model, elevationOrigin, ElevationText, elevationTextStyle, 0);
                //Create the description text element
                TG descriptionOrigin = new TG(GeomPoint.Origin.X + PaperToWorld(DescriptionHorizontalDisplacement), GeomPoint.Origin.Y + PaperToWorld(DescriptionVerticalDisplacement), GeomPoint.Origin.Z);
                TextStyle descriptionTextStyle = TextStyleHelper.GetTextStyle(Bentley.MicroStation.InteropServices.Utilities.ComApp.ActiveDesignFile, DescriptionTextStyleName);
                DescriptionElementId = Bentley.topoGRAPH.Core.Utilities.PlaceText(Model, descriptionOrigin, DescriptionText, descriptionTextStyle, 0);
                return true;
            }
            return false;
        }


        /// <summary>
        /// Creates the name label at the displaced origin with no rotation, applies a matching text
        /// style when one exists and hides the label when ShowName is false.
        /// </summary>
        private TextElement DrawName()
        {
            Point3d origin = comApp.Point3dFromXYZ(GeomPoint.Origin.X + PaperToWorld(NameHorizontalDisplacement), GeomPoint.Origin.Y + PaperToWorld(NameVerticalDisplacement), GeomPoint.Origin.Z);
            Matrix3d rotation = comApp.Matrix3dIdentity();
            TextElement element = comApp.CreateTextElement1(null, NameText, ref origin, ref rotation);
            //Set the text style
            if (NameTextStyleName != null)
            {
                TextStyle style = null;
                TextStyles textStyles = comApp.ActiveDesignFile.TextStyles;
                // TextStyles is indexed from 1 to Count, following the COM collection.
                for (int i = 1; i <= textStyles.Count; i++)
                {
                    TextStyle ts = textStyles[i];
                    // Both names are upper-cased, so "Labels" matches a style named "LABELS"; the
                    // first match wins.
                    if (ts.Name.ToUpper().CompareTo(NameTextStyleName.ToUpper()) == 0)
                    {
                        style = ts;
                        break;
                    }
                }
                // When no style matches, the element keeps the default style that
                // CreateTextElement1 gave it.
                if (style != null)
                {
                    element.TextStyle = style;
                }
            }
            // Only ShowName controls hiding here, so an empty name still produces a visible, empty
            // element; DrawDescription also hides its label when the text is empty.
            element.IsHidden = !ShowName;

            return element;
        }

        /// <summary>
        /// Marks the symbol and any non-empty labels as annotations (or clears the mark) at the
        /// scale matching the model's annotation scale, committing each element on its own.
        /// </summary>
        public void SetAnnotationFlags(bool isAnnotation)
        {
            // Without a model there is neither a model reference nor an annotation scale, so
            // nothing is changed.
            if (Model == null)
            {
                return;
            }
            IntPtr modelRef = Model.GetModelReference().DgnModelRefIntPtr;
            // The scale object is found from the model's annotation scale factor and is applied to
            // all four elements.
            Bentley.Internal.MicroStation.Scale scale = Bentley.Internal.MicroStation.Scale.FindByFactor(Model.AnnotationScale);
            Bentley.Internal.MicroStation.Elements.Cell _symbol =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(ElementId, modelRef) as Bentley.Internal.MicroStation.Elements.Cell;
            // An id that does not resolve to a cell, such as 0 before DrawPoint2 has run, yields
            // null, and the symbol is skipped.
            if (_symbol != null)
            {
                _symbol.IsAnnotation = isAnnotation;
                _symbol.AnnotationScale = scale;
                _symbol.CommitDocumentChanges();
            }

            Bentley.Internal.MicroStation.Elements.Text _name =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(NameElementId, modelRef) as Bentley.Internal.MicroStation.Elements.Text;
            // Labels whose text is null or empty are left untouched, even when their element
            // exists.
            if (_name != null && !string.IsNullOrEmpty(NameText))
            {
                _name.IsAnnotation = isAnnotation;
                _name.AnnotationScale = scale;
                _name.CommitDocumentChanges();
            }

            Bentley.Internal.MicroStation.Elements.Text _description =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(DescriptionElementId, modelRef) as Bentley.Internal.MicroStation.Elements.Text;
            if (_description != null && !string.IsNullOrEmpty(DescriptionText))
            {
                _description.IsAnnotation = isAnnotation;
                _description.AnnotationScale = scale;
                _description.CommitDocumentChanges();
            }

            Bentley.Internal.MicroStation.Elements.Text _elevation =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(ElevationElementId, modelRef) as Bentley.Internal.MicroStation.Elements.Text;
            if (_elevation != null && !string.IsNullOrEmpty(ElevationText))
            {
                _elevation.IsAnnotation = isAnnotation;
                _elevation.AnnotationScale = scale;
                _elevation.CommitDocumentChanges();
            }
        }

        /// <summary>
        /// Sets the symbol's and the labels' visibility from the Show flags on the elements found
        /// in the given model reference; labels with empty text are skipped.
        /// </summary>
        public void SetElementsVisibility(IntPtr dgnModelRef)
        {
            // Only Model is checked; the dgnModelRef argument itself is what is used to look the
            // elements up.
            if (Model == null)
            {
                return;
            }
            Bentley.Internal.MicroStation.Elements.Cell _symbol =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(ElementId, dgnModelRef) as Bentley.Internal.MicroStation.Elements.Cell;

            if (_symbol != null)
            {
                // The symbol is forced to a graphic cell each time, as DrawPoint also does, before
                // its visibility is set.
                _symbol.CellType = Bentley.Internal.MicroStation.Elements.Cell.CellDisplayType.GraphicCell;
                _symbol.IsVisible = ShowSymbol;
                _symbol.CommitDocumentChanges();
            }

            Bentley.Internal.MicroStation.Elements.Text _name =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(NameElementId, dgnModelRef) as Bentley.Internal.MicroStation.Elements.Text;
            if (_name != null && !string.IsNullOrEmpty(NameText))
            {
                _name.IsVisible = ShowName;
                _name.CommitDocumentChanges();
            }

            Bentley.Internal.MicroStation.Elements.Text _description =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(DescriptionElementId, dgnModelRef) as Bentley.Internal.MicroStation.Elements.Text;
            if (_description != null && !string.IsNullOrEmpty(DescriptionText))
            {
                _description.IsVisible = ShowDescription;
                _description.CommitDocumentChanges();
            }

            Bentley.Internal.MicroStation.Elements.Text _elevation =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(ElevationElementId, dgnModelRef) as Bentley.Internal.MicroStation.Elements.Text;
            if (_elevation != null && !string.IsNullOrEmpty(ElevationText))
            {
                _elevation.IsVisible = ShowElevation;
                _elevation.CommitDocumentChanges();
            }
        }
        /// <summary>
        /// Creates the description label at its displaced origin, using the same case-insensitive
        /// style search as DrawName.
        /// </summary>
        private TextElement DrawDescription()
        {
            Point3d origin = comApp.Point3dFromXYZ(GeomPoint.Origin.X + PaperToWorld(DescriptionHorizontalDisplacement), GeomPoint.Origin.Y + PaperToWorld(DescriptionVerticalDisplacement), GeomPoint.Origin.Z);
            Matrix3d rotation = comApp.Matrix3dIdentity();
            TextElement element = comApp.CreateTextElement1(null, DescriptionText, ref origin, ref rotation);
            //Set the text style
            if (DescriptionTextStyleName != null)
            {
                TextStyle style = null;
                TextStyles textStyles = comApp.ActiveDesignFile.TextStyles;
                for (int i = 1; i <= textStyles.Count; i++)
                {
                    TextStyle ts = textStyles[i];
                    if (ts.Name.ToUpper().CompareTo(DescriptionTextStyleName.ToUpper()) == 0)
                    {
                        style = ts;
                        break;
                    }
                }
                if (style != null)
                {
                    element.TextStyle = style;
                }
            }
            // The description is hidden either when ShowDescription is false or when there is no
            // description text, so an empty description never shows.
            element.IsHidden = !ShowDescription || string.IsNullOrEmpty(DescriptionText);

            return element;
        }
        /// <summary>
        /// Creates the elevation label from the ElevationText already computed, using the same
        /// case-insensitive style search as DrawName.
        /// </summary>
        private TextElement DrawElevation()
        {
            Point3d origin = comApp.Point3dFromXYZ(GeomPoint.Origin.X + PaperToWorld(ElevationHorizontalDisplacement), GeomPoint.Origin.Y + PaperToWorld(ElevationVerticalDisplacement), GeomPoint.Origin.Z);
            Matrix3d rotation = comApp.Matrix3dIdentity();
            TextElement element = comApp.CreateTextElement1(null, ElevationText, ref origin, ref rotation);
            //Set the text style
            if (ElevationTextStyleName != null)
            {
                TextStyle style = null;
                TextStyles textStyles = comApp.ActiveDesignFile.TextStyles;
                for (int i = 1; i <= textStyles.Count; i++)
                {
                    TextStyle ts = textStyles[i];
                    if (ts.Name.ToUpper().CompareTo(ElevationTextStyleName.ToUpper()) == 0)
                    {
                        style = ts;
                        break;
                    }
                }
                if (style != null)
                {
                    element.TextStyle = style;
                }
            }
            // Unlike the description, an empty elevation text is not hidden on its own; only
            // ShowElevation decides.
            element.IsHidden = !ShowElevation;

            return element;
        }
        /// <summary>
        /// Generates the text to represent the elevation based on the elevation decimal places and separator properties.
        /// </summary>
        /// <returns>String with the elevation text</returns>
        private string GenerateElevationText()
        {
            // The current culture's number format is cloned so that changing the decimal separator
            // does not alter the thread's shared culture settings.
            NumberFormatInfo nfi = (NumberFormatInfo)System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.Clone();
            // N formatting rounds to the given number of places and adds group separators. With Z
            // = 1234.567, two decimals and an en-US culture, it gives "1,234.57".
            string dpFormat = string.Format("N{0}", ElevationDecimals);
            if (!ElevationSeparator)
            {
                // Without the separator flag, the decimal separator becomes a space, so the same
                // example gives "1,234 57".
                nfi.NumberDecimalSeparator = " ";
            }
            return GeomPoint.Origin.Z.ToString(dpFormat, nfi);
        }

        /// <summary>
        /// Saves this TG Point text data (version and symbol element id) to raw data.
        /// </summary>
        /// <returns>Byte array with the saved data.</returns>
        public byte[] SaveTextDataToMemory()
        {
            // Writes Version and then ElementId; ReadTextDataFromMemory reads these back as one
            // byte followed by a UInt64, so both sides must keep that layout.
            MemoryStream stream = new MemoryStream();
            BinaryWriter bin = new BinaryWriter(stream);
            bin.Write(Version);
            bin.Write(ElementId);
            //Prepare the data returned
            byte[] data = new byte[stream.Length];
            // The stream is rewound because writing leaves its position at the end, and the whole
            // content is then copied into an array sized to the stream's length.
            stream.Seek(0, SeekOrigin.Begin);
            stream.Read(data, 0, data.Length);
            bin.Close();
            return data;
        }
        /// <summary>
        /// Reads a TG Point's text data (version and symbol element id) from raw data.
        /// </summary>
        public static void ReadTextDataFromMemory(byte[] data,out byte version,out ulong cellId)
        {
            // The array is read-only here and must hold at least nine bytes (one byte and one
            // UInt64); a shorter array makes the reads throw EndOfStreamException.
            MemoryStream stream = new MemoryStream(data, false);
            BinaryReader bin = new BinaryReader(stream);
            version = bin.ReadByte();
            cellId = bin.ReadUInt64();
            bin.Close();
            stream.Close();
            stream.Dispose();

        }

        /// <summary>
        /// Checks if the associated ECInstance's style is different from this CPTGPoint StyleName property.
        /// </summary>
        /// <param name="instance">IECInstance</param>
        /// <returns>True if the styles are different</returns>
        public bool StyleHasChanged(IECInstance instance)
        {
            // The comparison ignores case, so "Default" on the instance and "DEFAULT" here count
            // as the same style.
            string styleNameOnEc = instance.GetPropertyValue("Style").StringValue.ToUpper();
            return (styleNameOnEc.CompareTo(StyleName.ToUpper()) != 0);
        }

        /// <summary>
        /// Copies every setting of the style named on the EC instance into that instance as text,
        /// commits it to the EC store and then loads the values back into this point.
        /// </summary>
        public void UpdateFromStyle(IECInstance instance, ITGModel model)
        {
            // StyleName must be set first, because the PointStyle getter on the next line looks
            // the style up by this name.
            StyleName = instance.GetPropertyValue("Style").StringValue;
            CPStylePointStyle newPointStyle = PointStyle;
            instance.SetAsString("ShowSymbol", newPointStyle.ShowSymbol.ToString());
            instance.SetAsString("SymbolShape", newPointStyle.Symbol);
            // Doubles are written with the invariant culture, and booleans as "True" or "False",
            // which are the forms ReadEC parses back with Convert.ChangeType.
            instance.SetAsString("SymbolRotation", newPointStyle.SymbolRotation.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("SymbolScale", newPointStyle.SymbolScale.ToString(CultureInfo.InvariantCulture));
            // The color is stored as its signed ARGB integer text, which UpdateIfECPropertyChanged
            // reads back as an int and passes to Color.FromArgb.
            instance.SetAsString("SymbolColor", newPointStyle.SymbolColor.ToArgb().ToString());
            instance.SetAsString("ShowName", newPointStyle.ShowNameLabel.ToString());
            instance.SetAsString("NameHorizontalDisplacement", newPointStyle.NameLabelDisplacementX.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("NameVerticalDisplacement", newPointStyle.NameLabelDisplacementY.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("NameStyle", newPointStyle.NameLabelTextStyleName);
            instance.SetAsString("ShowDescription", newPointStyle.ShowDescriptionLabel.ToString());
            instance.SetAsString("DescriptionHorizontalDisplacement", newPointStyle.DescriptionLabelDisplacementX.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("DescriptionVerticalDisplacement", newPointStyle.DescriptionLabelDisplacementY.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("DescriptionStyle", newPointStyle.DescriptionLabelTextStyleName);
            instance.SetAsString("ShowElevation", newPointStyle.ShowElevationLabel.ToString());
            instance.SetAsString("ElevationHorizontalDisplacement", newPointStyle.ElevationLabelDisplacementX.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("ElevationVerticalDisplacement", newPointStyle.ElevationLabelDisplacementY.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("ElevationDecimalPlaces", newPointStyle.ElevationDecimals.ToString());
            instance.SetAsString("ElevationSeparator", newPointStyle.ElevationSeparator.ToString());
            instance.SetAsString("ElevationStyle", newPointStyle.ElevationLabelTextStyleName);
            //commit the changes on EC DB
            PersistenceService service = PersistenceServiceFactory.GetService();
            ChangeSet changeSet = new ChangeSet();
            changeSet.Add(instance, ChangeSetElementState.Modified);
            service.CommitChangeSet(model.ECConnection, changeSet);
            // Reading the instance back pushes the new style values into this object's properties
            // and re-applies visibility when anything differs.
            UpdateIfECPropertyChanged(instance, model);
        }

        /// <summary>
        /// Takes a moved symbol cell's origin (units of resolution) as the point's position. True when it moved.
        /// </summary>
        public bool UpdateCellIfChanged(Bentley.Internal.MicroStation.Elements.Cell cellElement, ITGModel model)
        {
            // Element coordinates are in units of resolution and are divided by UORsPerMasterUnit
            // to get master units. With 10000 per unit, an X of 1,234,500 becomes 123.45.
            var modelReference = model.GetModelReference().GetInteropModelReference();
            CPPoint3D origin = new CPPoint3D(cellElement.Origin.X / modelReference.UORsPerMasterUnit,
                cellElement.Origin.Y / modelReference.UORsPerMasterUnit, cellElement.Origin.Z / modelReference.UORsPerMasterUnit);
            // The comparison is exact, so any tiny difference in a coordinate counts as a move and
            // replaces the stored origin.
            if (origin.X != GeomPoint.Origin.X || origin.Y != GeomPoint.Origin.Y || origin.Z != GeomPoint.Origin.Z)
            {
                GeomPoint.Origin.X = origin.X;
                GeomPoint.Origin.Y = origin.Y;
                GeomPoint.Origin.Z = origin.Z;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes an edited label of the point back: the name's and the description's text, and, unless the label only
        /// moved because the annotation scale changed, its offset from the point (in paper units). True when one changed.
        /// </summary>
        public bool UpdateTextsIfChanged(Bentley.Internal.MicroStation.Elements.Text textElement, ITGModel model, bool modifyFromScaleChange)
        {
            ulong id = (ulong)textElement.ElementID;
            bool changed = false;
            double dx = 0, dy = 0;
            // The offset is measured only for a real edit, on an element that has at least one
            // point, and while the current scale is non-zero, which keeps the division below
            // defined; otherwise dx and dy stay 0.
            if (!modifyFromScaleChange && textElement.Points.Count > 0 && CurrentScale != 0)
            {
                double uors = model.GetModelReference().GetInteropModelReference().UORsPerMasterUnit;
                // The label's first point is converted to master units, the point's origin is
                // subtracted and the result is divided by the current scale to get paper units.
                // With 1000 UORs per unit, X 105000 and origin 100 at scale 2, dx is 2.5.
                dx = (textElement.Points[0].X / uors - GeomPoint.Origin.X) / CurrentScale;
                dy = (textElement.Points[0].Y / uors - GeomPoint.Origin.Y) / CurrentScale;
            }
            // The edited element is matched against the three stored label ids; an id matching
            // none of them changes nothing and returns false.
            if (id == NameElementId)
            {
                if (textElement.TextString != NameText) { NameText = textElement.TextString; changed = true; }
                if (!modifyFromScaleChange && (dx != NameHorizontalDisplacement || dy != NameVerticalDisplacement))
                {
                    NameHorizontalDisplacement = dx;
                    NameVerticalDisplacement = dy;
                    changed = true;
                }
            }
            else if (id == DescriptionElementId)
            {
                if (textElement.TextString != DescriptionText) { DescriptionText = textElement.TextString; changed = true; }
                if (!modifyFromScaleChange && (dx != DescriptionHorizontalDisplacement || dy != DescriptionVerticalDisplacement))
                {
                    DescriptionHorizontalDisplacement = dx;
                    DescriptionVerticalDisplacement = dy;
                    changed = true;
                }
            }
            else if (id == ElevationElementId)
            {
                // For the elevation label only the offset is taken back; its text is not copied
                // into ElevationText.
                if (!modifyFromScaleChange && (dx != ElevationHorizontalDisplacement || dy != ElevationVerticalDisplacement))
                {
                    ElevationHorizontalDisplacement = dx;
                    ElevationVerticalDisplacement = dy;
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// Takes the point's name, description and display properties back from its EC instance (as UpdateFromStyle
        /// writes them); when one differs from the point's, the point's parts are shown or hidden again. True when
        /// something changed.
        /// </summary>
        public bool UpdateIfECPropertyChanged(IECInstance instance, ITGModel model)
        {
            // A new name or description (renumbering) is written on its label too.
            bool renamed = false;
            // Name and description use their own flag, because a change there has to be written
            // onto the label elements rather than causing a visibility refresh.
            NameText = ReadEC(instance, "Name", NameText, ref renamed);
            DescriptionText = ReadEC(instance, "Description", DescriptionText, ref renamed);
            // Both labels are rewritten whenever either text changed; SetLabelText skips a label
            // whose text already matches.
            if (renamed && model != null)
            {
                SetLabelText(model.GetModelReference().DgnModelRefIntPtr, NameElementId, NameText);
                SetLabelText(model.GetModelReference().DgnModelRefIntPtr, DescriptionElementId, DescriptionText);
            }
            // The settings use a separate flag, because a change among them re-applies visibility
            // on the drawn elements.
            bool changed = false;
            ShowSymbol = ReadEC(instance, "ShowSymbol", ShowSymbol, ref changed);
            CellName = ReadEC(instance, "SymbolShape", CellName, ref changed);
            SymbolRotation = ReadEC(instance, "SymbolRotation", SymbolRotation, ref changed);
            SymbolScale = ReadEC(instance, "SymbolScale", SymbolScale, ref changed);
            // The color is compared as its ARGB integer, the same form UpdateFromStyle writes, and
            // rebuilt with Color.FromArgb even when it did not change.
            int color = ReadEC(instance, "SymbolColor", SymbolColor.ToArgb(), ref changed);
            SymbolColor = Color.FromArgb(color);
            ShowName = ReadEC(instance, "ShowName", ShowName, ref changed);
            NameHorizontalDisplacement = ReadEC(instance, "NameHorizontalDisplacement", NameHorizontalDisplacement, ref changed);
            NameVerticalDisplacement = ReadEC(instance, "NameVerticalDisplacement", NameVerticalDisplacement, ref changed);
            NameTextStyleName = ReadEC(instance, "NameStyle", NameTextStyleName, ref changed);
            ShowDescription = ReadEC(instance, "ShowDescription", ShowDescription, ref changed);
            DescriptionHorizontalDisplacement = ReadEC(instance, "DescriptionHorizontalDisplacement", DescriptionHorizontalDisplacement, ref changed);
            DescriptionVerticalDisplacement = ReadEC(instance, "DescriptionVerticalDisplacement", DescriptionVerticalDisplacement, ref changed);
            DescriptionTextStyleName = ReadEC(instance, "DescriptionStyle", DescriptionTextStyleName, ref changed);
            ShowElevation = ReadEC(instance, "ShowElevation", ShowElevation, ref changed);
            ElevationHorizontalDisplacement = ReadEC(instance, "ElevationHorizontalDisplacement", ElevationHorizontalDisplacement, ref changed);
            ElevationVerticalDisplacement = ReadEC(instance, "ElevationVerticalDisplacement", ElevationVerticalDisplacement, ref changed);
            ElevationDecimals = ReadEC(instance, "ElevationDecimalPlaces", ElevationDecimals, ref changed);
            ElevationSeparator = ReadEC(instance, "ElevationSeparator", ElevationSeparator, ref changed);
            ElevationTextStyleName = ReadEC(instance, "ElevationStyle", ElevationTextStyleName, ref changed);
            // Visibility is re-applied only when a display setting changed and a model is
            // available to find the elements in.
            if (changed && model != null)
            {
                SetElementsVisibility(model.GetModelReference().DgnModelRefIntPtr);
            }
            // The result is true for either kind of change, so callers learn of a rename even when
            // no display setting moved.
            return changed || renamed;
        }

        /// <summary>
        /// Writes new text onto the text element with the given id and commits it; an id that does
        /// not resolve to a text element is ignored.
        /// </summary>
        private static void SetLabelText(IntPtr dgnModelRef, ulong labelId, string text)
        {
            Bentley.Internal.MicroStation.Elements.Text label =
                Bentley.Internal.MicroStation.Elements.Element.FromElementID(labelId, dgnModelRef) as Bentley.Internal.MicroStation.Elements.Text;
            // An unchanged text is not committed again.
            if (label != null && label.TextString != text)
            {
                label.TextString = text;
                label.CommitDocumentChanges();
            }
        }

        /// <summary>The property's text read as the current value's type; the current value when it is absent or unreadable.</summary>
        private static T ReadEC<T>(IECInstance instance, string accessString, T current, ref bool changed)
        {
            // An absent or null property returns the current value and leaves changed as it was.
            IECPropertyValue value = instance.GetPropertyValue(accessString);
            if (value == null || value.IsNull)
            {
                return current;
            }
            string text = value.StringValue;
            object read;
            try
            {
                // Strings are taken as they are; other types are parsed with the invariant
                // culture, so "1.5" converts to the double 1.5 whatever the thread's culture is.
                read = typeof(T) == typeof(string) ? text : Convert.ChangeType(text, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                // Text that does not parse keeps the current value without marking a change; only
                // FormatException is caught here.
                return current;
            }
            // The boxed values are compared with Equals, so a current 1.5 read back from "1.5"
            // counts as unchanged, while "2" gives 2.0 and marks a change.
            if (!Equals(read, current))
            {
                changed = true;
            }
            return (T)read;
        }

   
        #region SysaNix.CPObject methods
        /// <summary>
        /// Reads the fields in exactly the order SerializeOut writes them, after the base class has
        /// read its own part, including Version.
        /// </summary>
        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Only version 1 data is read; with any other version these fields keep whatever
            // values they already had.
            if (Version == 1)
            {
                // A new CPPoint is created because the empty constructor leaves GeomPoint unset.
                GeomPoint = new CPPoint();
                GeomPoint.SerializeIn(binStream);
                ShowSymbol = binStream.ReadBoolean();
                CellName = binStream.ReadString(); ;
                SymbolScale = binStream.ReadDouble();
                SymbolRotation = binStream.ReadDouble();
                SymbolColor = Color.FromArgb(binStream.ReadInt32());
                NameElementId = binStream.ReadUInt64();
                ShowName = binStream.ReadBoolean() ;
                NameText = binStream.ReadString();
                NameTextStyleName = binStream.ReadString();
                NameHorizontalDisplacement = binStream.ReadDouble();
                NameVerticalDisplacement = binStream.ReadDouble();
                ElevationElementId = binStream.ReadUInt64();
                ShowElevation = binStream.ReadBoolean();
                ElevationTextStyleName = binStream.ReadString();
                ElevationDecimals = binStream.ReadInt32();
                ElevationSeparator = binStream.ReadBoolean();
                ElevationHorizontalDisplacement = binStream.ReadDouble();
                ElevationVerticalDisplacement = binStream.ReadDouble();
                ElevationText = binStream.ReadString();
                DescriptionElementId = binStream.ReadUInt64();
                ShowDescription = binStream.ReadBoolean();
                DescriptionText = binStream.ReadString();
                DescriptionTextStyleName = binStream.ReadString();
                DescriptionHorizontalDisplacement = binStream.ReadDouble();
                DescriptionVerticalDisplacement = binStream.ReadDouble();
            }
        }

        /// <summary>
        /// Writes the fields with no version check, in the order SerializeIn reads them back for
        /// version 1. Every string property must be non-null here, since BinaryWriter.Write(string)
        /// throws on null.
        /// </summary>
        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            // GeomPoint must be set before this call, as its own serialization comes first after
            // the base class data.
            GeomPoint.SerializeOut(binStream);
            binStream.Write(ShowSymbol);
            binStream.Write(CellName);
            binStream.Write(SymbolScale);
            binStream.Write(SymbolRotation);
            binStream.Write(SymbolColor.ToArgb());
            binStream.Write(NameElementId);
            binStream.Write(ShowName);
            binStream.Write(NameText);
            binStream.Write(NameTextStyleName);
            binStream.Write(NameHorizontalDisplacement);
            binStream.Write(NameVerticalDisplacement);
            binStream.Write(ElevationElementId);
            binStream.Write(ShowElevation);
            binStream.Write(ElevationTextStyleName);
            binStream.Write(ElevationDecimals);
            binStream.Write(ElevationSeparator);
            binStream.Write(ElevationHorizontalDisplacement);
            binStream.Write(ElevationVerticalDisplacement);
            binStream.Write(ElevationText);
            binStream.Write(DescriptionElementId);
            binStream.Write(ShowDescription);
            binStream.Write(DescriptionText);
            binStream.Write(DescriptionTextStyleName);
            binStream.Write(DescriptionHorizontalDisplacement);
            binStream.Write(DescriptionVerticalDisplacement);
        }
        #endregion
        #endregion
        #region Private Methods
        /// <summary>
        /// Writes the given text as the Elevation property of the first "Point" EC instance on the
        /// symbol element, and does nothing when there is no such instance.
        /// </summary>
        private void UpdateElevationTextOnECInstance(ITGModel model,string newText)
        {
            IECInstance instance = TGECHelper.GetFirstInstanceOfClassOnElement(model, ElementId, "Point");
            if (instance != null)
            {
                TGECHelper.SetECProperties(instance, model.ECConnection,new KeyValuePair<string,string>("Elevation",newText));
            }
        }
        /// <summary>
        /// Read a point from Microstation's xAttributes facility
        /// </summary>
        /// <param name="model">ITGModel</param>
        /// <param name="pointElementID">ElementId (ulong)</param>
        /// <returns>point CPTGPoint or null if not found</returns>
        public static  CPTGPoint ReadConstructionData(ITGModel model, ulong pointElementID)
        {
            // Only a null result yields null here; GetAllPoints additionally skips zero-length
            // data.
            byte[] data=TGXAttribute.ReadConstructionData(model,pointElementID) ;
            if (data == null)
            {
                return null;
            }
            CPTGPoint p = new CPTGPoint();
            // Model is set before the data is read, in the same order GetAllPoints uses.
            p.Model = model;
            p.ReadFromMemory(data);
            return p;
        }
        #endregion
    }
}
