/*
 * Turns a table's DataSet into MicroStation text and frame elements, and stores the table's layout
 * settings. Settings come from the constructor, from an EC instance (SetFromECInstance), or from a
 * named table style (UpdateFromStyle, which also writes them back to the instance and commits it).
 * CreateGrid scales margins and text height by CurrentScale, lays out columns left to right and
 * rows top-down, and calls DrawCell for each cell. The scaled values are cached in fields: an
 * infinite margin or a zero height marks the cache stale, and CreateGrid then recomputes it. The
 * object is saved as construction data on an element in a binary format whose read order mirrors
 * its write order, with the DataSet written column by column.
 */
using System;
using System.Collections.Generic;
using Bentley.Interop.MicroStationDGN;
using System.Collections.ObjectModel;
using System.Data;
using Bentley.topoGRAPH.Support;
using System.IO;
using System.Globalization;
using Bentley.topoGRAPH.Core;
using Bentley.EC.Persistence;
using Bentley.ECObjects.Instance;

namespace Bentley.topoGRAPH.ObjectCreation
{
    public partial class CPTGTable : CPTGMicrostationObject
    {
        #region ATTRIBUTES
        /// <summary>
        /// Text height in world units (style height × CurrentScale); zero means not yet computed,
        /// and CreateGrid then fetches it from the text style.
        /// </summary>
        private double heightWorld;
        #endregion // ATTRIBUTES

        #region PROPERTIES
        public override Bentley.topoGRAPH.Core.topoGRAPH_CONSTRUCTIONDATATYPE ConstructionDataType
        {
            get
            {
                return Core.topoGRAPH_CONSTRUCTIONDATATYPE.Table;
            }
        }
        /// <summary>
        /// Looked up by StyleName on every read, so StyleName must be assigned before this is used.
        /// </summary>
        private CPGraphic.Style.CPStyleTableStyle TableStyle
        {
            get
            {
                return (CPGraphic.Style.CPStyleTableStyle)AppCfg.Instance.CurrentProjectDoc.DefaultDrawingDoc.GetStyle(CPGraphic.Style.StyleType.TableStyle,
                    StyleName);
            }
        }
        public TortaTix.BasicObjects.CPTable GeomTable { get; set; }
        /// <summary>
        /// Rebuilt from GeomTable's origin as a MicroStation point on each read.
        /// </summary>
        public Point3d PtOrigin
        {
            get
            {
                return comApp.Point3dFromXYZ(GeomTable.PtOrigin.X, GeomTable.PtOrigin.Y, GeomTable.PtOrigin.Z);
            }
        }
        public TortaTix.General.CPAngle Rotation
        {
            get
            {
                return GeomTable.Rotation;
            }
        }
        public bool ShowGrid { get; set; }
        public bool ShowColumnTitle { get; set; }
        public bool IsCoordTable
        {
            get
            {
                return GeomTable.IsCoordTable;
            }
        }
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public double LeftMargin { get; set; }
        public double RightMargin { get; set; }
        public int NumRows
        {
            get
            {
                return GeomTable.NumRows;
            }
        }
        public int NumColumns
        {
            get
            {
                return GeomTable.NumColumns;
            }
        }
        /// <summary>
        /// Expected to hold "MainTable" (one column per table column, cell values in its rows) and
        /// "ParametersTable" (one row per MainTable column with width, alignment, type, precision
        /// and angle unit), as SerializeInDataSet builds them.
        /// </summary>
        public DataSet DataSet
        {
            get
            {
                return GeomTable.DataSet;
            }
            set
            {
                GeomTable.DataSet = value;
            }
        }
        /// <summary>
        /// Set by CreateGrid to the table's upper-left corner; double.MinValue until then.
        /// </summary>
        public double TopX { get; set; }
        public double TopY { get; set; }
        public string LineTemplateName { get; set; }
        public string TextStyleName { get; set; }
        #endregion // PROPERTIES

        #region PRIVATE ATTRIBUTES

        private Collection<Point3d> points = new Collection<Point3d>();
        /// <summary>
        /// World-unit margins (margin × CurrentScale); PositiveInfinity on any one of them makes
        /// CreateGrid recompute all four.
        /// </summary>
        private double topMarginWorld = double.PositiveInfinity;
        private double buttonMarginWorld = double.PositiveInfinity;
        private double leftMarginWorld = double.PositiveInfinity;
        private double rightMarginWorld = double.PositiveInfinity;

        #endregion // PRIVATE ATTRIBUTES

        #region CONSTRUCTORS

        public CPTGTable(CPGraphic.Document.CPGraphDoc graphDoc, TortaTix.BasicObjects.CPTable geomTable,
            bool showGrid, bool showColumnTitle, double topMargin, double bottomMargin, double leftMargin, double rightMargin,
            string styleName, string lineTemplateName, string textStyleName) : base(styleName, graphDoc)
        {
            // The table keeps its own CPTable built from the one passed rather than the caller's
            // object.
            GeomTable = new TortaTix.BasicObjects.CPTable(geomTable);
            ShowGrid = showGrid;
            ShowColumnTitle = showColumnTitle;
            TopMargin = topMargin;
            BottomMargin = bottomMargin;
            LeftMargin = leftMargin;
            RightMargin = rightMargin;
            // Margins are scaled eagerly here; CreateGrid rescales only when a field is infinity.
            topMarginWorld = TopMargin * CurrentScale;
            buttonMarginWorld = BottomMargin * CurrentScale;
            leftMarginWorld = LeftMargin * CurrentScale;
            rightMarginWorld = RightMargin * CurrentScale;
            // MinValue marks the corner as not computed until CreateGrid runs.
            TopY = double.MinValue;
            TopX = double.MinValue;
            LineTemplateName = lineTemplateName;
            TextStyleName = textStyleName;
            // Scaled like the margins, e.g. style height 2.5 at scale 100 gives 250.
            TextStyle textStyle = TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, TextStyleName);            
            heightWorld = textStyle.Height * CurrentScale;
        }
        /// <summary>
        /// Used by ReadConstructionData, which fills the object from a stored buffer; the
        /// world-unit fields keep their initial values (infinite margins, zero height), so
        /// CreateGrid computes them on first use.
        /// </summary>
        public CPTGTable()
        {
        }

        #endregion // CONSTRUCTORS

        #region PUBLICS

        /// <summary>
        /// The flag properties are read as ReadFlag reads them.
        /// </summary>
        public void SetFromECInstance(IECInstance instance)
        {
            StyleName = instance.GetPropertyValue("Style").StringValue;
            ShowGrid = ReadFlag(instance, "ShowGrid");
            ShowColumnTitle = ReadFlag(instance, "ShowColumnTitle");
            TopMargin = instance.GetPropertyValue("TopMargin").DoubleValue;
            BottomMargin = instance.GetPropertyValue("BottomMargin").DoubleValue;
            LeftMargin = instance.GetPropertyValue("LeftMargin").DoubleValue;
            RightMargin = instance.GetPropertyValue("RightMargin").DoubleValue;
            LineTemplateName = instance.GetPropertyValue("LineTemplate").StringValue;
            TextStyleName = instance.GetPropertyValue("TextStyle").StringValue;
            // Only the top margin is reset, but CreateGrid recomputes all four margins when any
            // one is infinity; a zero height likewise forces a fresh text-style lookup.
            topMarginWorld = double.PositiveInfinity;
            heightWorld = 0;
        }
        /// <summary>
        /// A flag property as it is stored ("True" or "False", as the element factory and
        /// UpdateFromStyle write it); a number counts as true when it is not zero.
        /// </summary>
        internal static bool ReadFlag(IECInstance instance, string accessString)
        {
            string text = instance.GetPropertyValue(accessString).StringValue;
            int number;
            return int.TryParse(text, out number) ? number != 0 : string.Equals(text, bool.TrueString, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Compares the instance's Style property with the current StyleName after upper-casing
        /// both, so case alone never counts as a change; true when they differ.
        /// </summary>
        public bool StyleHasChanged(IECInstance instance)
        {
            string styleName = instance.GetPropertyValue("Style").StringValue.ToUpper();
            return styleName.CompareTo(StyleName.ToUpper()) != 0;
        }

        /// <summary>
        /// Replaces every setting with the values of the table style named in the instance, marks
        /// the cached world values stale, writes the settings back into the instance and commits it
        /// as Modified through the EC persistence service on the model's connection.
        /// </summary>
        public void UpdateFromStyle(IECInstance instance, Bentley.topoGRAPH.Core.ITGModel model)
        {
            // Set first because TableStyle resolves the style by StyleName.
            StyleName = instance.GetPropertyValue("Style").StringValue;            
            ShowGrid = TableStyle.ShowGrid;            
            ShowColumnTitle = TableStyle.ShowColumnTitle;
            TopMargin = TableStyle.TopMargin;
            BottomMargin = TableStyle.BottomMargin;
            LeftMargin = TableStyle.LeftMargin;
            RightMargin = TableStyle.RightMargin;
            // The returned angle is an object shared with GeomTable, so this sets the table's own
            // rotation.
            Rotation.Radian = TableStyle.Rotation.Radian;
            LineTemplateName = TableStyle.LineElementTemplate;
            TextStyleName = TableStyle.LabelTextStyleName;
            topMarginWorld = double.PositiveInfinity;
            heightWorld = 0;
            // Flags are written as "True"/"False", which ReadFlag accepts; numbers use the
            // invariant culture, so the stored text does not depend on the machine's decimal
            // separator.
            instance.SetAsString("ShowGrid", ShowGrid.ToString());
            instance.SetAsString("ShowColumnTitle", ShowColumnTitle.ToString());
            instance.SetAsString("TopMargin", TopMargin.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("BottomMargin", BottomMargin.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("LeftMargin", LeftMargin.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("RightMargin", RightMargin.ToString(CultureInfo.InvariantCulture));
            instance.SetAsString("LineTemplate", LineTemplateName);
            instance.SetAsString("TextStyle", TextStyleName);

            // The instance goes to the database in a change set of its own, as its only element.
            Bentley.EC.Persistence.PersistenceService service = Bentley.EC.Persistence.PersistenceServiceFactory.GetService();
            Bentley.EC.Persistence.ChangeSet changeSetUpdateDatabase = new Bentley.EC.Persistence.ChangeSet();
            changeSetUpdateDatabase.Add(instance, Bentley.EC.Persistence.ChangeSetElementState.Modified);
            service.CommitChangeSet(model.ECConnection, changeSetUpdateDatabase);
        }

        /// <summary>
        /// Maps a stored alignment code: 2 is left, 3 is right, and anything else (0, 1 or unknown)
        /// is center.
        /// </summary>
        private CPGraphic.Attribute.GraphLabelHorizAlignment ConvertAlign(int value)
        {
            switch (value)
            {
                case  0: return CPGraphic.Attribute.GraphLabelHorizAlignment.Center;
                case  1: return CPGraphic.Attribute.GraphLabelHorizAlignment.Center;
                case  2: return CPGraphic.Attribute.GraphLabelHorizAlignment.Left;
                case  3: return CPGraphic.Attribute.GraphLabelHorizAlignment.Right;
                default: return CPGraphic.Attribute.GraphLabelHorizAlignment.Center;
            }
        }

        /// <summary>
        /// Code 1 is Number; every other code, 2 included, is Text.
        /// </summary>
        private CPGraphic.ColumnPropertiesType ConvertType(int value)
        {
            switch (value)
            {
                case 1:  return CPGraphic.ColumnPropertiesType.Number;
                case 2:  return CPGraphic.ColumnPropertiesType.Text;
                default: return CPGraphic.ColumnPropertiesType.Text;
            }
        }

        /// <summary>
        /// Code 1 is Grades; every other code is Degrees.
        /// </summary>
        private CPGraphic.ColumnAngleUnit ConvertAngleUnit(int value)
        {
            switch (value)
            {
                case 0:  return  CPGraphic.ColumnAngleUnit.Degrees;
                case 1:  return  CPGraphic.ColumnAngleUnit.Grades;
                default: return CPGraphic.ColumnAngleUnit.Degrees;
            }
        }

        /// <summary>
        /// Places cells column by column: x advances by each column's width, and data row j sits at
        /// origin.Y + (NumRows − j + 1) × cell height. Example: NumRows 3 and cell height 4 put the
        /// rows at Y+12, Y+8 and Y+4, and the title at Y+16.
        /// </summary>
        public List<Element> CreateGrid()
        {            
            List<Element> graphObjectsCollection = new List<Element>();

            Point3d ptOrigin = PtOrigin;

            // i indexes both the MainTable columns and the ParametersTable rows, so
            // ParametersTable needs a row for each column; j counts rows, with 0 for the title.
            int i = 0, j = 0;
            double x = 0;

            // This covers objects whose margins were never scaled, or were reset after their
            // settings changed.
            if (topMarginWorld == double.PositiveInfinity ||
                buttonMarginWorld == double.PositiveInfinity ||
                leftMarginWorld == double.PositiveInfinity ||
                rightMarginWorld == double.PositiveInfinity)
            {
                topMarginWorld = TopMargin * CurrentScale;
                buttonMarginWorld = BottomMargin * CurrentScale;
                leftMarginWorld = LeftMargin * CurrentScale;
                rightMarginWorld = RightMargin * CurrentScale;
            }
            if (heightWorld == 0)
            {
                TextStyle textStyle = TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, TextStyleName);
                heightWorld = textStyle.Height * CurrentScale;
            }
            foreach (DataColumn col in DataSet.Tables["MainTable"].Columns)
            {
                j = 0;
                // Stored widths are divided by 1000 before scaling: 25 at scale 1000 gives a width
                // of 25 world units.
                double width = double.Parse(DataSet.Tables["ParametersTable"].Rows[i]["ColumnWidth"].ToString());
                width = (width / 1000) * CurrentScale;

                string templateName = DataSet.Tables["MainTable"].Columns[i].ColumnName;
                CPGraphic.Attribute.GraphLabelHorizAlignment alignment =
                    ConvertAlign(int.Parse(DataSet.Tables["ParametersTable"].Rows[i]["ColumnAlignment"].ToString()));
                CPGraphic.ColumnPropertiesType type =
                    ConvertType(int.Parse(DataSet.Tables["ParametersTable"].Rows[i]["ColumnType"].ToString()));
                double precision = double.Parse(DataSet.Tables["ParametersTable"].Rows[i]["ColumnPrecision"].ToString());
                CPGraphic.ColumnAngleUnit unit =
                    ConvertAngleUnit(int.Parse(DataSet.Tables["ParametersTable"].Rows[i]["ColumnAngleUnit"].ToString()));

                // Coordinate tables never get a title row, even when ShowColumnTitle is set.
                if (ShowColumnTitle && !IsCoordTable)
                {
                    // The title row sits one cell height above the first data row.
                    Point3d cellOrigin = comApp.Point3dFromXYZ(ptOrigin.X + x, ptOrigin.Y +
                        (NumRows + 1) * (heightWorld + topMarginWorld + buttonMarginWorld), 0);
                    DrawCell(ptOrigin, cellOrigin, templateName, width,
                        alignment, graphObjectsCollection);
                }

                // Data rows start at j = 1 whether or not a title was drawn, so their positions
                // never depend on the title.
                j++;
                foreach (DataRow row in DataSet.Tables["MainTable"].Rows)
                {
                    Point3d cellOrigin = comApp.Point3dFromXYZ(ptOrigin.X + x, ptOrigin.Y +
                        (NumRows - j + 1) * (heightWorld + topMarginWorld + buttonMarginWorld), 0);
                    DrawCell(ptOrigin, cellOrigin , row[col].ToString(), width,
                        alignment, graphObjectsCollection);
                    j++;
                }
                i++;
                // The next column starts at this column's right edge.
                x += width;
            }
            // The top corner: the upper edge of the title row, or of the first data row without it.
            TopX = ptOrigin.X;
            TopY = ptOrigin.Y + (NumRows + (ShowColumnTitle && !IsCoordTable ? 2 : 1)) * (heightWorld + topMarginWorld + buttonMarginWorld);

            return graphObjectsCollection;
        }

        /// <summary>
        /// One cell of the table: its text, placed by the column's alignment between the left and right margins and
        /// above the bottom margin, and, when the grid shows, the cell's frame. The elements go to the collection.
        /// </summary>
        private void DrawCell(Point3d tableOrigin, Point3d cellOrigin, string text, double width,
            CPGraphic.Attribute.GraphLabelHorizAlignment alignment, List<Element> graphObjectsCollection)
        {
            // Cell height is text height plus the top and bottom margins, e.g. 2.5 + 0.5 + 0.5 =
            // 3.5.
            double cellHeight = heightWorld + topMarginWorld + buttonMarginWorld;
            Point3d textPosition = cellOrigin;
            // The text sits on the bottom margin; the top margin only adds space above it.
            textPosition.Y += buttonMarginWorld;
            MsdTextJustification justification;
            switch (alignment)
            {
                case CPGraphic.Attribute.GraphLabelHorizAlignment.Left:
                    textPosition.X += leftMarginWorld;
                    justification = MsdTextJustification.msdTextJustificationLeftBottom;
                    break;
                case CPGraphic.Attribute.GraphLabelHorizAlignment.Right:
                    // Right-aligned text ends at the right margin, measured in from the cell's
                    // right edge.
                    textPosition.X += width - rightMarginWorld;
                    justification = MsdTextJustification.msdTextJustificationRightBottom;
                    break;
                default:
                    // Centered text ignores the left and right margins.
                    textPosition.X += width / 2;
                    justification = MsdTextJustification.msdTextJustificationCenterBottom;
                    break;
            }
            // When the named text style is found, the text uses it with height and width forced to
            // heightWorld; otherwise a plain text element is made.
            TextStyle textStyle = TextStyleHelper.GetTextStyle(comApp.ActiveDesignFile, TextStyleName);
            if (textStyle != null)
            {
                TextElement textElement = CreateTextElementWithTextStyle(text, textStyle, textPosition, 0.0, justification);
                textElement.TextStyle.Height = heightWorld;
                textElement.TextStyle.Width = heightWorld;
                graphObjectsCollection.Add(textElement);
            }
            else
            {
                graphObjectsCollection.Add(CreateTextElement(text, textPosition, 0.0));
            }
            if (ShowGrid)
            {
                // Five points, with the last repeating the first, close the cell's rectangle
                // counter-clockwise from its lower-left corner.
                Point3d[] frame = new Point3d[5];
                frame[0] = cellOrigin;
                frame[1] = comApp.Point3dFromXYZ(cellOrigin.X + width, cellOrigin.Y, cellOrigin.Z);
                frame[2] = comApp.Point3dFromXYZ(cellOrigin.X + width, cellOrigin.Y + cellHeight, cellOrigin.Z);
                frame[3] = comApp.Point3dFromXYZ(cellOrigin.X, cellOrigin.Y + cellHeight, cellOrigin.Z);
                frame[4] = cellOrigin;
                graphObjectsCollection.Add(CreateLine1(LineTemplateName, frame));
            }
        }

        #endregion // PUBLICS

        #region ISERIALIZE MEMBERS
        /// <summary>
        /// Reads the fields in exactly the order SerializeOut writes them; when the base Version is
        /// below 1, none of the table fields are read.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version >= 1)
            {
                GeomTable = new TortaTix.BasicObjects.CPTable();
                GeomTable.SerializeIn(binStream);
                ShowGrid = binStream.ReadBoolean();
                ShowColumnTitle = binStream.ReadBoolean();
                TopMargin = binStream.ReadDouble();
                BottomMargin = binStream.ReadDouble();
                LeftMargin = binStream.ReadDouble();
                RightMargin = binStream.ReadDouble();
                TextStyleName = binStream.ReadString();
                LineTemplateName = binStream.ReadString();
                SerializeInDataSet(binStream);
            }
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            GeomTable.SerializeOut(binStream);
            binStream.Write(ShowGrid);
            binStream.Write(ShowColumnTitle);
            binStream.Write(TopMargin);
            binStream.Write(BottomMargin);
            binStream.Write(LeftMargin);
            binStream.Write(RightMargin);
            binStream.Write(TextStyleName);
            binStream.Write(LineTemplateName);
            SerializeOutDataSet(binStream);
        }

        /// <summary>
        /// Rebuilds both tables from the stream: two ints (row count, then column count), then for
        /// each column its width, name, alignment, type, precision and angle unit, followed by that
        /// column's cell strings for every row. Example: 2 rows × 3 columns give three blocks of
        /// six values plus two strings each.
        /// </summary>
        private void SerializeInDataSet(BinaryReader binStream)
        {
            DataSet = new DataSet();

            // These columns are added without a type, so they are string columns; their numbers
            // are read back elsewhere by parsing the text.
            DataTable parTable = new DataTable("ParametersTable");
            parTable.Columns.Add("ColumnAlignment");
            parTable.Columns.Add("ColumnWidth");
            parTable.Columns.Add("ColumnType");
            parTable.Columns.Add("ColumnPrecision");
            parTable.Columns.Add("ColumnAngleUnit");
            DataTable mainTable = new DataTable("MainTable");
            DataSet.Tables.Add(parTable);
            DataSet.Tables.Add(mainTable);

            int rows = binStream.ReadInt32();
            int columns = binStream.ReadInt32();
            for (int i = 0; i < columns; i++)
            {
                // Columns get default names here and are renamed to the stored names below.
                DataSet.Tables["MainTable"].Columns.Add();
                DataSet.Tables["ParametersTable"].Rows.Add();
            }
            for (int i = 0; i < rows; i++)
            {
                DataSet.Tables["MainTable"].Rows.Add();
            }
            int counter = 0;
            foreach (DataColumn col in DataSet.Tables["MainTable"].Columns)
            {
                double width = binStream.ReadDouble();
                string templateName = binStream.ReadString();
                int alignment = binStream.ReadInt32();
                int type = binStream.ReadInt32();
                int precision = binStream.ReadInt32();
                int angleUnit = binStream.ReadInt32();
                DataSet.Tables["ParametersTable"].Rows[counter]["ColumnWidth"] = width;
                DataSet.Tables["MainTable"].Columns[counter].ColumnName = templateName; 
                DataSet.Tables["ParametersTable"].Rows[counter]["ColumnAlignment"] = alignment;
                DataSet.Tables["ParametersTable"].Rows[counter]["ColumnType"] = type;
                DataSet.Tables["ParametersTable"].Rows[counter]["ColumnPrecision"] = precision;
                DataSet.Tables["ParametersTable"].Rows[counter]["ColumnAngleUnit"] = angleUnit; 
                foreach (DataRow row in DataSet.Tables["MainTable"].Rows)
                {
                    string data = binStream.ReadString();
                    row[col] = data;
                }
                counter++;
            }
        }

        /// <summary>
        /// Writes the layout SerializeInDataSet reads: the counts first, then the data column by
        /// column. Parameter values are parsed from their text, so each one must hold a valid
        /// number.
        /// </summary>
        private void SerializeOutDataSet(BinaryWriter binStream)
        {
            binStream.Write(DataSet.Tables["MainTable"].Rows.Count);
            binStream.Write(DataSet.Tables["MainTable"].Columns.Count);
            int counter = 0;
            foreach (DataColumn col in DataSet.Tables["MainTable"].Columns)
            {
                double width = double.Parse(DataSet.Tables["ParametersTable"].Rows[counter]["ColumnWidth"].ToString());
                string templateName = DataSet.Tables["MainTable"].Columns[counter].ColumnName;
                int alignment = int.Parse(DataSet.Tables["ParametersTable"].Rows[counter]["ColumnAlignment"].ToString());
                int type = int.Parse(DataSet.Tables["ParametersTable"].Rows[counter]["ColumnType"].ToString());
                int precision = int.Parse(DataSet.Tables["ParametersTable"].Rows[counter]["ColumnPrecision"].ToString());
                int angleUnit = int.Parse(DataSet.Tables["ParametersTable"].Rows[counter]["ColumnAngleUnit"].ToString());
                binStream.Write(width);
                binStream.Write(templateName);
                binStream.Write(alignment);
                binStream.Write(type);
                binStream.Write(precision);
                binStream.Write(angleUnit);
                foreach (DataRow row in DataSet.Tables["MainTable"].Rows)
                {
                    string data = row[col].ToString();
                    binStream.Write(data);
                }
                counter++;
            }
        }

        #endregion // ISERIALIZE MEMBERS

        #region XATTRIBUTES
        /// <summary>
        /// Stores this object's serialized bytes as construction data on the given table element,
        /// tagged with ConstructionDataType.
        /// </summary>
        public void WriteConstructionData(Bentley.topoGRAPH.Core.ITGModel model, ulong tableElementID)
        {
            // Assigned before SaveToMemory, so the buffer is made with the element's id already in
            // place.
            ElementId = tableElementID;
            byte[] buffer = SaveToMemory();
            TGXAttribute.AddConstructionData(model, buffer, buffer.Length, tableElementID, ConstructionDataType);
        }
        public static CPTGTable ReadConstructionData(CPGraphic.Document.CPGraphDoc graphDoc, Bentley.topoGRAPH.Core.ITGModel model, ulong tableElementID)
        {
            // Null when the element carries no construction data, and the caller then gets null.
            byte[] buffer = TGXAttribute.ReadConstructionData(model, tableElementID);
            if (buffer == null)
            {
                return null;
            }
            CPTGTable table = new CPTGTable();
            table.Model = model;
            table.DrawingDoc = graphDoc;
            table.ReadFromMemory(buffer);
            // Model and DrawingDoc are set before the read, so it can use them, and again after
            // it, so they end up as the passed values whatever the read left.
            table.DrawingDoc = graphDoc;
            table.Model = model;
            return table;
        }
        #endregion // XATTRIBUTES
    }
}
