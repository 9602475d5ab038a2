/*
 * Draws a data table as a group of child labels and optional cell-border polylines, using a
 * DataSet that holds a "MainTable" and a "ParametersTable". In "MainTable", each column is one
 * table column, its ColumnName is the title, and each row gives one cell's text. "ParametersTable"
 * has one row per column, matched by position, holding width, alignment, type, precision and angle
 * unit. PopulateDrawableCollection emits the colour frame and then calls CreateGrid, which walks
 * column by column and row by row, calling DrawCell for each cell. DrawCell places the label and
 * its border and adds both to ObjCollection and DrawableCollection. CreateGrid also stores the
 * outline corners in points, which GetPoints, CalculateBlips and MoveObject use. SerializeOut and
 * SerializeIn store the DataSet column by column, in matching order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.General;
using TortaTix.Point;
using CPGraphic.Attribute;
using CPGraphic.Font;
using CPGraphic.Layer;
using CPGraphic.Pattern;
using CPGraphic.Style;
using CPControls;


namespace CPGraphic.GraphObject
{
    public class CPGraphTable : CPExtendedGraphObject
    {
        #region PROPERTIES
        
        /// <summary>
        /// Line properties forward to attribute slot 1, label properties to slot 0 and table
        /// properties to slot 2. These are the same indices that CreateGrid and DrawCell pass to
        /// GetLineAttribute, GetLabelAttribute and GetTableAttribute, so the grid lines and cell
        /// labels reflect these values.
        /// </summary>
        public Color LineColor
        {
            get { return GetLineColor(1); }
            set { SetLineColor(1, value); }
        }

        public CPPatternLine LinePattern
        {
            get { return GetLinePattern(1); }
            set { SetLinePattern(1, value); }
        }

        public double LineThickness
        {
            get { return GetLineThickness(1); }
            set { SetLineThickness(1, value); }
        }

        /// <summary>
        /// Every cell label, titles included, is drawn with the slot 0 label attribute, so these
        /// label settings apply to the whole table at once.
        /// </summary>
        public Color LabelColor
        {
            get { return GetLabelColor(0); }
            set { SetLabelColor(0, value); }
        }

        public CPAngle LabelRotation
        {
            get { return GetLabelRotation(0); }
            set { SetLabelRotation(0, value); }
        }

        public string FontName
        {
            get { return GetLabelFontName(0); }
            set { SetLabelFontName(0, value); }
        }

        public bool FontBold
        {
            get { return GetLabelBold(0); }
            set { SetLabelBold(0, value); }
        }

        public bool FontItalic
        {
            get { return GetLabelItalic(0); }
            set { SetLabelItalic(0, value); }
        }

        public bool FontUnderline
        {
            get { return GetLabelUnderline(0); }
            set { SetLabelUnderline(0, value); }
        }

        public bool FontStriked
        {
            get { return GetLabelStriked(0); }
            set { SetLabelStriked(0, value); }
        }

        public double LabelHeight
        {
            get { return GetLabelHeight(0); }
            set { SetLabelHeight(0, value); }
        }

        public double LabelWidth
        {
            get { return GetLabelWidth(0); }
            set { SetLabelWidth(0, value); }
        }

        public TextAlignment LabelAlignment
        {
            get { return GetLabelAlignment(0); }
            set { SetLabelAlignment(0, value); }
        }

        public double LabelDisplacementX
        {
            get { return GetLabelDisplacementX(0); }
            set { SetLabelDisplacementX(0, value); }
        }

        public double LabelDisplacementY
        {
            get { return GetLabelDisplacementY(0); }
            set { SetLabelDisplacementY(0, value); }
        }

        /// <summary>
        /// DrawCell rotates every label origin and grid corner by Rotation.Radian about the table
        /// origin. CreateGrid passes the same angle to the outline rectangle.
        /// </summary>
        public CPAngle Rotation
        {
            get { return GetTableRotation(2); }
            set { SetTableRotation(2, value); }
        }

        /// <summary>
        /// DrawCell reads this for each cell; when it is false, no border polylines are created and
        /// only labels are emitted.
        /// </summary>
        public bool ShowGrid
        {
            get { return GetTableShowGrid(2); }
            set { SetTableShowGrid(2, value); }
        }
        
        /// <summary>
        /// The title row is drawn only when this is true and IsCoordTable is false. Otherwise the
        /// table is only as tall as its data rows.
        /// </summary>
        public bool ShowColumnTitle
        {
            get { return GetTableShowColumnTitle(2); }
            set { SetTableShowColumnTitle(2, value); }
        }
        public bool IsCoordTable
        {
            get { return GetTableIsCoordTable(2); }
            set { SetTableIsCoordTable(2, value); }
        }
        /// <summary>
        /// The four margins live in the slot 2 table attribute. CreateGrid reads their world-sized
        /// values after SizeWorld, and ScaleObject multiplies all four by the scale factor.
        /// </summary>
        [TypeConverter(typeof(CPDimensionConverter))]
        public double TopMargin
        {
            get { return GetTableTopMargin(2); }
            set { SetTableTopMargin(2, value); }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double BottomMargin
        {
            get { return GetTableBottomMargin(2); }
            set { SetTableBottomMargin(2, value); }
        }

        [TypeConverter(typeof(CPDimensionConverter))]
        public double LeftMargin
        {
            get { return GetTableLeftMargin(2); }
            set { SetTableLeftMargin(2, value); }
        } 

        [TypeConverter(typeof(CPDimensionConverter))]
        public double RightMargin
        {
            get { return GetTableRightMargin(2); }
            set { SetTableRightMargin(2, value); }
        }

        /// <summary>
        /// The getter returns fixed display text and the setter ignores what is assigned; the cell
        /// contents themselves are held in DataSet.
        /// </summary>
        public string Values
        {
            get { return "Values...";}
            set { }
        }

        /// <summary>
        /// The constructor sets both to 2, and the copy constructor and serialization carry them
        /// along. CreateGrid instead takes its row and column counts from the rows and columns of
        /// "MainTable".
        /// </summary>
        public int NumRows { get; set; }
        public int NumColumns { get; set; }

        DataSet dataSet;
        /// <summary>
        /// A null assignment is ignored, so the field keeps its previous value; an object built
        /// with no dataset keeps a null DataSet. CreateGrid and SerializeOutDataSet expect both
        /// named tables to exist, with one "ParametersTable" row for each "MainTable" column, in
        /// the same order.
        /// </summary>
        public DataSet DataSet
        {
            get { return dataSet; }
            set
            {
                if (value != null)
                    dataSet = value;
            }
        }
        #endregion
        #region FIELDS

        /// <summary>
        /// Holds the outline rectangle corners produced by CreateGrid. PopulateDrawableCollection
        /// clears it before each rebuild, and MoveObject shifts the points in place.
        /// </summary>
        Collection<CPPoint3D> points = new Collection<CPPoint3D>();
        /// <summary>
        /// tableWidth is the sum of the scaled column widths. tableHeight adds up the row heights
        /// across all columns and is then divided by the column count.
        /// </summary>
        double tableWidth, tableHeight;

        /// <summary>
        /// These are cached attribute objects, refreshed by CreateGrid and by the rotate and scale
        /// overrides. DrawCell reads AttributeTable, so CreateGrid must assign it before the first
        /// DrawCell call.
        /// </summary>
        CPAttributeTable          AttributeTable;
        CPAttributeLabel          AttributeLabel;
        #endregion


        #region METHODS

        /// <summary>
        /// Both counts start at 2. The dataset reference is stored through the DataSet setter, so
        /// passing null leaves it unset.
        /// </summary>
        public CPGraphTable(CPLayer layer = null, CPStyle style = null, DataSet dataset = null,
                            bool  bAddToLayer = true, CPPoint3D ptOrigin = null)
            : base(layer, style, GraphType.Table, bAddToLayer)
        {
            DataSet = dataset;
            NumRows = 2;
            NumColumns = 2;
            PtOrigin = ptOrigin;
        }

        /// <summary>
        /// Passes no layer and no style and does not add the object to a layer. DataSet stays null
        /// and both counts stay 0 until they are assigned or read by SerializeIn.
        /// </summary>
        public CPGraphTable()
            : base(null, null, GraphType.Table, false)
        {
        }


        /// <summary>
        /// The copy gets the same DataSet instance as the source, so editing the cells of either
        /// object changes both.
        /// </summary>
        public CPGraphTable(CPGraphTable obj = null)
            : base(obj)
        {
            DataSet = obj.DataSet;
            NumRows = obj.NumRows;
            NumColumns = obj.NumColumns;
            PtOrigin = obj.PtOrigin;
        }


        void FillLists()
        {   
        }

        /// <summary>
        /// Maps a stored alignment code to a horizontal alignment: 0 and 1 give Left, 2 gives
        /// Center, 3 gives Right, and any other value falls back to Left. For example, a stored "2"
        /// centres the text in its column.
        /// </summary>
        GraphLabelHorizAlignment ConvertAlign(int value)
        {
            switch (value)
            {
                case 0:
                case 1:
                    return GraphLabelHorizAlignment.Left;
                case 2:
                    return GraphLabelHorizAlignment.Center;
                case 3:
                    return GraphLabelHorizAlignment.Right;
            }
            return GraphLabelHorizAlignment.Left;
        }

        /// <summary>
        /// Code 1 maps to Number and code 2 to Angle; every other code, 0 included, maps to Text.
        /// </summary>
        ColumnPropertiesType ConvertType(int value)
        {
            switch (value)
            {
                case 1:
                    return ColumnPropertiesType.Number;
                case 2:
                    return ColumnPropertiesType.Angle;
            }
            return ColumnPropertiesType.Text;
        }

        /// <summary>
        /// Only code 1 gives Grades; 0 and every other value give Degrees.
        /// </summary>
        ColumnAngleUnit ConvertAngleUnit(int value)
        {
            switch (value)
            {
                case 0:
                    return ColumnAngleUnit.Degrees;
                case 1:
                    return ColumnAngleUnit.Grades;
            }
            return ColumnAngleUnit.Degrees;
        }

        /// <summary>
        /// Builds the whole table for one drawing pass. It replaces ObjCollection with a new
        /// collection, so labels and lines from an earlier pass are dropped before the cells are
        /// added again.
        /// </summary>
        void CreateGrid(CPPoint3D originPoint, CPObjectFilter filter, bool selected, bool isLink)
        {
            ObjCollection = new CPGraphObjCollection(null, 1);

            CPAttributeLine lineAttribute = GetLineAttribute(1);

            AttributeLabel = GetLabelAttribute(0);
            AttributeTable = GetTableAttribute(2);
            // SizeWorld has to run before any *World height or margin is read below, because those
            // values depend on the document's current scale.
            AttributeTable.SizeWorld(GraphDoc.CurrentScale);
            AttributeLabel.SizeWorld(GraphDoc.CurrentScale);

            int x, y; // count rows and columns
            x = y = 0;
            double columnX = 0; // position of column origin
            // The row count drives the vertical placement of every cell, so all columns line up on
            // the same row positions.
            int rowCount = DataSet.Tables["MainTable"].Rows.Count; // actual number of data rows

            // Resetting here keeps each rebuild from adding to the sizes measured on the previous
            // pass.
            tableWidth = tableHeight = 0;
            // cicle on all columns
            foreach (DataColumn column in DataSet.Tables["MainTable"].Columns)
            {
                // each time begin from the first row
                y = 0;

                // get parameters of the column
                double columnWidth = double.Parse(DataSet.Tables["ParametersTable"].Rows[x]["ColumnWidth"].ToString());
                // The stored width is divided by 1000 and multiplied by CurrentScale. For example,
                // a stored 25 at scale 200 gives 200 × 0.025 = 5 world units. A non-numeric entry
                // makes double.Parse throw.
                columnWidth = CurrentScale * (columnWidth / 1000); // scale
                // Parameter row x describes main column x purely by position, so the two tables
                // must be kept in the same order.
                string columnTitle = DataSet.Tables["MainTable"].Columns[x].ColumnName;
                GraphLabelHorizAlignment columnAlignment =
                    ConvertAlign(int.Parse(DataSet.Tables["ParametersTable"].Rows[x]["ColumnAlignment"].ToString()));
                ColumnPropertiesType columnType =
                    ConvertType(int.Parse(DataSet.Tables["ParametersTable"].Rows[x]["ColumnType"].ToString()));
                double columnPrecision =
                    double.Parse(DataSet.Tables["ParametersTable"].Rows[x]["ColumnPrecision"].ToString());
                ColumnAngleUnit angleUnit =
                    ConvertAngleUnit(int.Parse(DataSet.Tables["ParametersTable"].Rows[x]["ColumnAngleUnit"].ToString()));

                // Widths add up across columns and columnX moves by the same amount, so column x
                // starts at the sum of the widths before it.
                tableWidth += columnWidth;

                // create title
                double rowHeight = 0;
                if (ShowColumnTitle && !IsCoordTable)
                {
                    // The title sits rowCount + 1 row heights above the origin. The row height is
                    // label height plus top and bottom margin. Vertical placement uses the actual
                    // number of DataSet rows.
                    CPPoint3D columnTitleOrigin = new CPPoint3D(originPoint.X + columnX,
                        originPoint.Y + (rowCount + 1) * (AttributeLabel.HeightWorld + AttributeTable.TopMarginWorld +
                        AttributeTable.ButtonMarginWorld), 0);
                    DrawCell(originPoint, columnTitleOrigin, AttributeLabel, columnTitle, columnWidth, 
                             columnAlignment, filter, selected, isLink);

                    // Every row, title included, has the same height. For example, label height
                    // 2.5, top margin 1 and ButtonMargin 0.5 give 4.
                    rowHeight = AttributeTable.ButtonMarginWorld + AttributeTable.TopMarginWorld + AttributeLabel.HeightWorld;
                    tableHeight += rowHeight;
                }

                // Data rows start at y = 1, so the first row sits rowCount row heights above the
                // origin. For example, with rowCount 2 the title is at 3 heights, row 1 at 2 and
                // row 2 at 1, and the origin marks the bottom of the table.
                y++;
                // create rows
                foreach (DataRow row in DataSet.Tables["MainTable"].Rows)
                {
                    // draw one cell
                    CPPoint3D rowOrigin = new CPPoint3D(originPoint.X + columnX,
                        originPoint.Y + (rowCount - y + 1) * (AttributeLabel.HeightWorld + AttributeTable.TopMarginWorld +
                        AttributeTable.ButtonMarginWorld), 0);
                    // The cell text is the value's ToString(), so a DBNull cell is drawn as an
                    // empty label.
                    DrawCell(originPoint, rowOrigin, AttributeLabel, row[column].ToString(), columnWidth, 
                             columnAlignment, filter, selected, isLink);

                    rowHeight = AttributeTable.ButtonMarginWorld + AttributeTable.TopMarginWorld + AttributeLabel.HeightWorld;
                    // tableHeight grows for every cell in every column, so after the loop it
                    // equals the column count times one column's height.
                    tableHeight += rowHeight;

                    y++; // increase row counter
                }

                x++; // increase column counter
                columnX += columnWidth;
            }
            // find mean height
            tableHeight /= DataSet.Tables["MainTable"].Columns.Count;
            // calculate grid
            CPRectangle rect = new CPRectangle(originPoint, tableHeight, tableWidth, Rotation.Radian);
            // After the division, tableHeight is one column's height. For example, 2 columns with
            // a title and 2 rows of height 4 sum to 24, which gives 12. If "MainTable" has no
            // columns, the division is 0/0 and gives NaN. The rotated rectangle built from the
            // origin, height and width supplies the corner points kept in points.
            points = new Collection<CPPoint3D>(rect.GetPoints());
        }

        /// <summary>
        /// Places one cell. ptOrigin is the unrotated top-left corner of the cell, and
        /// ptTableOrigin is the pivot for rotating both the label and its border, so the whole
        /// table turns as one piece.
        /// </summary>
        void DrawCell(CPPoint3D ptTableOrigin, CPPoint3D ptOrigin, CPAttributeLabel textAttribute, string text,
                      double columnWidth, GraphLabelHorizAlignment align, CPObjectFilter filter, bool selected, bool isLink)
        {
            double rot = Rotation.Radian;

            // create an internal label
            CPGraphLabel label = new CPGraphLabel(GraphDoc.LayerCollection.CurrentLayer,
                                                  GraphDoc.CurrentStyleCollection[StyleType.Label],
                                                  ptOrigin, text, false);
            // The rotation and its flag are written into the label attribute that CreateGrid
            // passes to every cell, with the Rotation flag set.
            label.SetAttribute(textAttribute, 0);
            textAttribute.Rotation = rot;
            textAttribute[AttributeLabelFlagType.Rotation] = true;

            // The label is populated here so that TextSize can be read. The drawables returned by
            // this call are not kept; only the measured width is used, by the Center and Right
            // cases.
            label.PopulateDrawableCollection(filter, isLink);
            double textWidth = label.TextSize;

            
            // This is an unrotated copy of the cell's top-left corner; the border corners below
            // are computed from it.
            CPPoint3D _ptOrigin = new CPPoint3D(ptOrigin);

            // calculate position of origin point
            CPPoint3D labelOrigin = null;
            // All three cases put the text top margin plus label height below the cell top. They
            // differ only in X. Left adds the left margin. Center uses the middle of the column
            // minus half the text: width 20 and text 6 give X + 7. Right uses the right edge minus
            // the text width minus the right margin.
            switch (align)
            {
                case GraphLabelHorizAlignment.Left:
                    {
                        labelOrigin = new CPPoint3D(ptOrigin.X + AttributeTable.LeftMarginWorld,
                                                  ptOrigin.Y - (AttributeTable.TopMarginWorld + textAttribute.HeightWorld),
                                                  ptOrigin.Z);
                    }
                    break;
                case GraphLabelHorizAlignment.Center:
                    {
                        labelOrigin = new CPPoint3D(ptOrigin.X + (columnWidth / 2) - (textWidth / 2),
                                                  ptOrigin.Y - (AttributeTable.TopMarginWorld + textAttribute.HeightWorld),
                                                  ptOrigin.Z);
                    }
                    break;
                case GraphLabelHorizAlignment.Right:
                    {
                        labelOrigin = new CPPoint3D(ptOrigin.X + columnWidth - textWidth - AttributeTable.RightMarginWorld,
                                                  ptOrigin.Y - (AttributeTable.TopMarginWorld + textAttribute.HeightWorld),
                                                  ptOrigin.Z);
                    }
                    break;
            }

            // This is the bottom-right corner of the cell, one full row height below the top. Its
            // Y matches the top Y of the next row down.
            CPPoint3D rightBot = new CPPoint3D(ptOrigin.X + columnWidth, 
                                               ptOrigin.Y - (AttributeTable.ButtonMarginWorld + AttributeTable.TopMarginWorld + textAttribute.HeightWorld), 
                                               ptOrigin.Z);
            // rotate that point
            double _px = labelOrigin.X;
            double _py = labelOrigin.Y;


            // Rotate2DPoint returns the rotated coordinates through the ref arguments. They are
            // then copied back into labelOrigin.
            CPMath.Rotate2DPoint(ptTableOrigin.X, ptTableOrigin.Y, ref _px, ref _py, rot);

            labelOrigin.X = _px;
            labelOrigin.Y = _py;
            labelOrigin.Z = ptOrigin.Z;

            // initialize the label to be created
            label.PtOrigin = labelOrigin;
            // The label takes the table's rotation, so the text runs parallel to the rotated rows.
            // Owner ties the label to this object, and its drawables are appended to this table's
            // collection.
            label.LabelRotation = Rotation;
            label.Owner = this;
            ObjCollection.Add(label);
            DrawableCollection.AddRange(label.PopulateDrawableCollection(filter, isLink));

            if (ShowGrid == true)
            {
                // create line
                CPGraphPolyline line =
                    new CPGraphPolyline(GraphDoc.LayerCollection.CurrentLayer,
                                        GraphDoc.CurrentStyleCollection[StyleType.Line], null, PolylineType.Line, false);

                // create points

                double _x = _px = _ptOrigin.X;
                // _px and _py are reset to the unrotated top-left corner, because the later
                // corners reuse these values before they are rotated.
                double _y = _py = _ptOrigin.Y;
                double _z = ptOrigin.Z;

                // Corners are visited top-left (C), top-right (D), bottom-right (E), bottom-left
                // (F), and each is rotated about the table origin before it is added.
                CPMath.Rotate2DPoint(ptTableOrigin.X, ptTableOrigin.Y, ref _x, ref _y, rot);
                line.Add3DPoint(new CPPoint3D(_x, _y, _z));

                CPPoint3D ptC = new CPPoint3D(_x, _y, _z);
                // calculate next point 
                _x = rightBot.X;
                // _py still holds the unrotated top Y, so D shares the row top with C.
                _y = _py;

                CPMath.Rotate2DPoint(ptTableOrigin.X, ptTableOrigin.Y, ref _x, ref _y, rot);
                line.Add3DPoint(new CPPoint3D(_x, _y, _z));
                CPPoint3D ptD = new CPPoint3D(_x, _y, _z);
                // calculate next point 
                _x = rightBot.X;
                _y = rightBot.Y;

                CPMath.Rotate2DPoint(ptTableOrigin.X, ptTableOrigin.Y, ref _x, ref _y, rot);
                line.Add3DPoint(new CPPoint3D(_x, _y, _z));
                CPPoint3D ptE = new CPPoint3D(_x, _y, _z);
                // calculate next point 
                _x = _px;
                _y = rightBot.Y;

                CPMath.Rotate2DPoint(ptTableOrigin.X, ptTableOrigin.Y, ref _x, ref _y, rot);
                line.Add3DPoint(new CPPoint3D(_x, _y, _z));
                CPPoint3D ptF = new CPPoint3D(_x, _y, _z);

                // set graphic attribute
                CPAttributeLine lineAttribute = GetLineAttribute(1);
                // The polyline's own slot 0 attribute is fetched so that the table's line settings
                // can be copied into it.
                CPAttributeLine lineAttribute2 = line.GetLineAttribute(0);

                // After the four corners, the four edges are added again as point pairs (C-D, D-E,
                // E-F, F-C), giving the polyline twelve points in all.
                line.Add3DPoint(ptC); line.Add3DPoint(ptD);
                line.Add3DPoint(ptD); line.Add3DPoint(ptE);
                line.Add3DPoint(ptE); line.Add3DPoint(ptF);
                line.Add3DPoint(ptF); line.Add3DPoint(ptC);

                // Colour, pattern and thickness are copied from the table's slot 1 attribute, each
                // with its flag set. This way the borders follow LineColor, LinePattern and
                // LineThickness rather than the current line style.
                lineAttribute2.Color = lineAttribute.Color;
                lineAttribute2[AttributeLineFlagType.Color] = true;
                lineAttribute2.PatternLine = lineAttribute.PatternLine;
                lineAttribute2[AttributeLineFlagType.Pattern] = true;
                lineAttribute2.Thickness = lineAttribute.Thickness;
                lineAttribute2[AttributeLineFlagType.Thickness] = true;
                line.SetAttribute(lineAttribute2, 0);

                line.Owner = this;
                ObjCollection.Add(line);
                DrawableCollection.AddRange(line.PopulateDrawableCollection(filter, isLink));
            }
        }

        /// <summary>
        /// Rebuilds the drawables from scratch. GroupStart is added unconditionally, then Begin,
        /// SetColor and End must each return OK before the cells are built. GroupEnd and
        /// CalculateMaxMin follow only if the closing separator is added successfully.
        /// </summary>
        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();

            if (points.Count > 0)
            {
                points.Clear();
            }

            // CreateGrid and DrawCell work from this copy of PtOrigin.
            CPPoint3D _ptOrigin = new CPPoint3D(PtOrigin);

            CPObject block = Block;
            Color drawingColor = LineColor;
            // The line colour is passed by ref, so GetFollowColor may replace it before it is
            // written into the SetColor drawable.
            GetFollowColor(ref drawingColor);

            if (block != null)
            {
                bool followBlock = FollowBlock;
            }

            DrawableCollection.AddDrawableFormat(DrawableType.GroupStart, this);
            if (DrawableCollection.AddDrawableFormat(DrawableType.Begin, this) == CPStatus.OK)
            {
                if (DrawableCollection.AddDrawableFormat(DrawableType.SetColor, drawingColor)
                    == CPStatus.OK)
                {
                    if (DrawableCollection.AddDrawable(DrawableType.End) == CPStatus.OK)
                    {
                        {
                            DrawableCollection.AddDrawable(DrawableType.Separator);

                            // The cell labels and borders are appended between the two separators,
                            // after the coloured Begin/End block.
                            CreateGrid(_ptOrigin, filter, Selected, isLink);
                            if (isLink)
                            {
                                // The alpha colour for linked drawing is appended only when isLink
                                // is set, after all the cells.
                                DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor,
                                    GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);
                            }

                            if (DrawableCollection.AddDrawable(DrawableType.Separator) == CPStatus.OK)
                            {
                                DrawableCollection.AddDrawable(DrawableType.GroupEnd);
                                // CalculateMaxMin runs after GroupEnd, so every cell drawable is
                                // already in the collection.
                                CalculateMaxMin();
                            }
                        }
                    }
                }
            }

            return DrawableCollection;
        }

        /// <summary>
        /// The outline corners are shifted in place by the vector in all three axes before the base
        /// move runs.
        /// </summary>
        public override void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            foreach(var pt in points)
            {
                pt.X += vector.X;
                pt.Y += vector.Y;
                pt.Z += vector.Z;
            }
            base.MoveObject(vector, recalculateDrawables);
        }

        public override void RotateObject(double rotRadian)
        {
            // This overload sets Rotation to the given angle outright; it does not add to the
            // current angle.
            Rotation = new CPAngle(rotRadian);
            base.RotateObject(rotRadian);
        }

        /// <summary>
        /// PtOrigin is turned about rotOrigin around the z axis. The angle is added to the current
        /// table rotation, unlike the single-argument overload, and the attribute is written back
        /// to slot 2 with its flag set.
        /// </summary>
        public override void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
            PtOrigin = PtOrigin.Rotate(rotRadian, rotOrigin, AxisId.zAxis);

            AttributeTable = GetTableAttribute(2);
            AttributeTable.Rotation += rotRadian;
            AttributeTable[AttributeTableFlagType.Rotation] = true;
            SetAttribute(AttributeTable, 2);
        }

        public override void ScaleObject(double scale, CPPoint3D origin)
        {
            // The origin, the four margins, and the label height and width are all multiplied by
            // the same factor. For example, a scale of 2 turns a margin of 1 into 2 and a label
            // height of 2.5 into 5.
            PtOrigin = PtOrigin.Scale(scale, origin);

            AttributeTable = GetTableAttribute(2);
            AttributeTable.BottomMargin *= scale;
            AttributeTable[AttributeTableFlagType.BottomMargin] = true;
            AttributeTable.TopMargin *= scale;
            AttributeTable[AttributeTableFlagType.TopMargin] = true;
            AttributeTable.LeftMargin *= scale;
            AttributeTable[AttributeTableFlagType.LeftMargin] = true;
            AttributeTable.RightMargin *= scale;
            AttributeTable[AttributeTableFlagType.RightMargin] = true;
            SetAttribute(AttributeTable, 2);

            AttributeLabel = GetLabelAttribute(0);
            AttributeLabel.Height *= scale;
            AttributeLabel[AttributeLabelFlagType.Height] = true;
            AttributeLabel.Width *= scale;
            AttributeLabel[AttributeLabelFlagType.Width] = true;
            SetAttribute(AttributeLabel, 0);
        }

        public override Collection<CPPoint3D> GetPoints()
        {
            // Returns the stored collection itself, so a caller that changes its points changes
            // the table's corners.
            return points;
        }

        /// <summary>
        /// One blip is added per outline corner, with Z fixed at 0, type None and index -1. Before
        /// CreateGrid has run, points is empty, so there are no blips.
        /// </summary>
        protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            List<CPBlip> blips = new List<CPBlip>();
            points = GetPoints();
            {
                foreach (CPPoint3D pt in points)
                {
                    blips.Add(new CPBlip(this, pt.X, pt.Y, 0.0, CPBlipType.None, -1));
                }
            }

            return blips;
        }



        /// <summary>
        /// Serialize-in the graphic object
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeIn(BinaryReader binStream)
        {
            // The base data is read first. The table fields are read only when Version equals 1
            // after base.SerializeIn. Their order (rows, columns, origin, dataset) must match
            // SerializeOut.
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                NumRows = binStream.ReadInt32();
                NumColumns = binStream.ReadInt32();
                PtOrigin = new CPPoint3D();
                PtOrigin.SerializeIn(binStream);

                SerializeInDataSet(binStream);
            }
        }


        /// <summary>
        /// Serialize-out the graphic object
        /// </summary>
        /// <param name="binStream"></param>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // The fields are written unconditionally in the order SerializeIn reads them. PtOrigin
            // and DataSet must both be set, or these calls dereference null.
            base.SerializeOut(binStream);

            binStream.Write(NumRows);
            binStream.Write(NumColumns);
            PtOrigin.SerializeOut(binStream);

            SerializeOutDataSet(binStream);
        }

        /// <summary>
        /// Rebuilds the DataSet from the stream. The five parameter columns are added by name only,
        /// so they hold strings, and the later int.Parse and double.Parse calls read them back.
        /// Main columns are created with default names and renamed from the stream, so a title
        /// equal to another column's current name makes the rename throw.
        /// </summary>
        void SerializeInDataSet(BinaryReader binStream)
        {
            DataSet = new DataSet();
            DataTable table = new DataTable("ParametersTable");
            DataTable table1 = new DataTable("MainTable");


            table.Columns.Add("ColumnAlignment");
            table.Columns.Add("ColumnWidth");
            table.Columns.Add("ColumnType");
            table.Columns.Add("ColumnPrecision");
            table.Columns.Add("ColumnAngleUnit");

            DataSet.Tables.Add(table);
            DataSet.Tables.Add(table1);

            // Each count is read as Int32; rows and columns are then created empty and filled in
            // the loop below.
            int readRows = binStream.ReadInt32();
            int readCols = binStream.ReadInt32();

            for (int i = 0; i < readCols; i++)
            {
                DataSet.Tables["MainTable"].Columns.Add();
                DataSet.Tables["ParametersTable"].Rows.Add();
            }

            for (int i = 0; i < readRows; i++)
            {
                DataSet.Tables["MainTable"].Rows.Add();
            }

            int k = 0;
            foreach (DataColumn column in DataSet.Tables["MainTable"].Columns)
            {
                // The layout is column-major. Each column stores its width, title and four integer
                // codes, then one string per row. For example, with 2 rows and 3 columns, the
                // stream holds three column headers, each followed by 2 cell strings.
                double columnWidth = binStream.ReadDouble();
                string columnTitle = binStream.ReadString();
                int columnAlignment = binStream.ReadInt32();
                int columnType = binStream.ReadInt32();
                int columnPrecision = binStream.ReadInt32();
                int columnAngleUnit = binStream.ReadInt32();

                DataSet.Tables["ParametersTable"].Rows[k]["ColumnWidth"] = columnWidth;
                DataSet.Tables["MainTable"].Columns[k].ColumnName = columnTitle;
                DataSet.Tables["ParametersTable"].Rows[k]["ColumnAlignment"] = columnAlignment;
                DataSet.Tables["ParametersTable"].Rows[k]["ColumnType"] = columnType;
                DataSet.Tables["ParametersTable"].Rows[k]["ColumnPrecision"] = columnPrecision;
                DataSet.Tables["ParametersTable"].Rows[k]["ColumnAngleUnit"] = columnAngleUnit;

                foreach (DataRow row in DataSet.Tables["MainTable"].Rows)
                {
                    string dataCell = binStream.ReadString();
                    row[column] = dataCell;
                }

                k++;
            }
        }

        void SerializeOutDataSet(BinaryWriter binStream)
        {
            // The row count and column count are written first, because SerializeInDataSet creates
            // the empty rows and columns before it reads any values.
            binStream.Write(DataSet.Tables["MainTable"].Rows.Count);
            binStream.Write(DataSet.Tables["MainTable"].Columns.Count);

            int k = 0;
            foreach (DataColumn column in DataSet.Tables["MainTable"].Columns)
            {
                // The stored parameter strings are parsed back. ColumnWidth must parse as double
                // and the other four values as int, or Parse throws. A precision such as "2.5"
                // therefore fails here, even though CreateGrid reads it as a double.
                double columnWidth = double.Parse(DataSet.Tables["ParametersTable"].Rows[k]["ColumnWidth"].ToString());
                string columnTitle = DataSet.Tables["MainTable"].Columns[k].ColumnName;
                int columnAlignment = int.Parse(DataSet.Tables["ParametersTable"].Rows[k]["ColumnAlignment"].ToString());
                int columnType = int.Parse(DataSet.Tables["ParametersTable"].Rows[k]["ColumnType"].ToString());
                int columnPrecision = int.Parse(DataSet.Tables["ParametersTable"].Rows[k]["ColumnPrecision"].ToString());
                int columnAngleUnit = int.Parse(DataSet.Tables["ParametersTable"].Rows[k]["ColumnAngleUnit"].ToString());

                binStream.Write(columnWidth);
                binStream.Write(columnTitle);
                binStream.Write(columnAlignment);
                binStream.Write(columnType);
                binStream.Write(columnPrecision);
                binStream.Write(columnAngleUnit);

                foreach (DataRow row in DataSet.Tables["MainTable"].Rows)
                {
                    // BinaryWriter stores each cell as a length-prefixed string; a DBNull cell is
                    // written as an empty string.
                    string dataCell = row[column].ToString();
                    binStream.Write(dataCell);
                }

                k++;
            }
        }

        #endregion
    }
}
