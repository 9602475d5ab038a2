/*
 * Defines a table style that refers to named styles instead of holding direct label and line
 * settings. Its label slot holds a label style attribute named by a text style, and its line slot
 * holds a line style attribute named by an element template. The table slot and its setters change
 * the current table attribute in place, raise the matching flag and store it again through
 * SetAttribute. The named constructor registers three default attributes in the drawing settings'
 * attribute container and fills the slots, and GetAttributeTypeAt reports LabelStyle, LineStyle
 * and Table for the three positions.
 */
using System;
using System.Xml.Serialization;
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.General;
using CPGraphic.Document.Settings;
using CPGraphic.Layer;
using CPGraphic.Attribute;
using CPGraphic.Pattern;
using CPGraphic.GraphObject;
namespace CPGraphic.Style
{
    public class CPStyleTableStyle : CPStyle
    {
        /// <summary>
        /// Read from the label slot on each access, so the getter below sees whatever label style
        /// attribute was last stored.
        /// </summary>
        protected CPAttributeLabelStyle AttrLabel { get { return this.GetLabelStyleAttribute((byte)StyleTableOrder.Label); } }
        public String LabelTextStyleName
        {
            get { return this.AttrLabel.TextStyleName; }
            set
            {
                // The current label style attribute is copied with a null second argument, only
                // the copy's text style name changes, and the copy is stored, leaving the previous
                // object as it was.
                CPAttributeLabelStyle attr = new CPAttributeLabelStyle(this.AttrLabel, null);
                attr.TextStyleName = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }

        public CPAngle Rotation
        {
            // Rotation is kept in radians in the table attribute and wrapped in a new CPAngle on
            // each read.
            get { return new CPAngle(this.GetTableAttribute((byte)StyleTableOrder.Table).Rotation); }
            set
            {
                // Changes the attribute returned by GetTableAttribute itself, then raises its
                // Rotation flag; each table setter below does the same with its own field and
                // flag.
                CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
                attr.Rotation = value.Radian;
                attr[AttributeTableFlagType.Rotation] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Table);
            }
        }
        public bool ShowGrid
        {
            get { return this.GetTableAttribute((byte)StyleTableOrder.Table).ShowGrid; }
            set
            {
                CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
                attr.ShowGrid = value;
                attr[AttributeTableFlagType.ShowGrid] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Table);
            }
        }
        public bool ShowColumnTitle
        {
            get { return this.GetTableAttribute((byte)StyleTableOrder.Table).ShowColumnTitle; }
            set
            {
                CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
                attr.ShowColumnTitle = value;
                attr[AttributeTableFlagType.ShowColumnTitle] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Table);
            }
        }
        public bool IsCoordTable
        {
            get { return this.GetTableAttribute((byte)StyleTableOrder.Table).IsCoordTable; }
            set
            {
                CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
                attr.IsCoordTable = value;
                attr[AttributeTableFlagType.IsCoordTable] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Table);
            }
        }
        public double TopMargin 
		{
			get{return this.GetTableAttribute((byte)StyleTableOrder.Table).TopMargin;}
			set
			{
				CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
				attr.TopMargin = value;
				attr[AttributeTableFlagType.TopMargin] = true;
				this.SetAttribute(attr, (byte)StyleTableOrder.Table);
			}
		}
        public double BottomMargin
		{
			get{return this.GetTableAttribute((byte)StyleTableOrder.Table).BottomMargin;}
			set
			{
				CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
				attr.BottomMargin = value;
				attr[AttributeTableFlagType.BottomMargin] = true;
				this.SetAttribute(attr, (byte)StyleTableOrder.Table);
			}
		}
        public double LeftMargin
		{
			get{return this.GetTableAttribute((byte)StyleTableOrder.Table).LeftMargin;}
			set
			{
				CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
				attr.LeftMargin = value;
				attr[AttributeTableFlagType.LeftMargin] = true;
				this.SetAttribute(attr, (byte)StyleTableOrder.Table);
			}
		}
        public double RightMargin
		{
			get{return this.GetTableAttribute((byte)StyleTableOrder.Table).RightMargin;}
			set
			{
				CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
				attr.RightMargin = value;
				attr[AttributeTableFlagType.RightMargin] = true;
				this.SetAttribute(attr, (byte)StyleTableOrder.Table);
			}
		}

        public String LineElementTemplate
        {
            get { return this.GetLineStyleAttribute((byte)StyleTableOrder.Line).ElementTemplate; }
            set
            {
                // Same copy, change, store sequence as the label setter, applied to the line style
                // attribute.
                CPAttributeLineStyle attr = new CPAttributeLineStyle(this.GetLineStyleAttribute((byte)StyleTableOrder.Line), null);
                attr.ElementTemplate = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Line);
            }
        }

        /// <summary>
        /// Empty name and description, and no attributes are created here.
        /// </summary>
        public CPStyleTableStyle(CPDrawingSettings drawingSettings)
			:base(StyleType.TableStyle, "", "", drawingSettings)
		{
		}
        public CPStyleTableStyle(String name, String description, CPDrawingSettings drawingSettings)
            : base(StyleType.TableStyle, name, description, drawingSettings)
        {
            Pattern.CPPatternLine pattern = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            // The same font name feeds the label style directly and the line style's element
            // template after a fixed prefix.
            String fontName = "TG";

            // create attributes
            CPAttributeLabelStyle attrLabel = new CPAttributeLabelStyle(fontName, drawingSettings);
            // Each attribute is replaced by the object that Add returns, so the slots receive the
            // container's instance.
            attrLabel = (CPAttributeLabelStyle)DrawingSettings.AttributeContainer.Add(attrLabel);
            CPAttributeTable attrTable = new CPAttributeTable(drawingSettings);
            attrTable = (CPAttributeTable)DrawingSettings.AttributeContainer.Add(attrTable);
            CPAttributeLineStyle attrLine = new CPAttributeLineStyle("topoGRAPH\\"+fontName, drawingSettings);
            attrLine = (CPAttributeLineStyle)DrawingSettings.AttributeContainer.Add(attrLine);

            // set attributes
            this.SetAttribute(attrLabel, (byte)StyleTableOrder.Label);
            // Slot positions come from StyleTableOrder, so filling them Label, Line, Table does
            // not change which slot each attribute lands in.
            this.SetAttribute(attrLine, (byte)StyleTableOrder.Line);
            this.SetAttribute(attrTable, (byte)StyleTableOrder.Table);
        }

        /// <summary>
        /// Unlike the plain table style, the line and label slots here expect style attributes,
        /// while the table slot still expects AttributeType.Table.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // Positions outside 0 to the number of StyleTableOrder members minus one, for instance
            // -1, throw IndexOutOfRangeException.
            if (order < 0 || order >= Enum.GetValues(typeof(StyleTableOrder)).Length)
            {
                throw new IndexOutOfRangeException();
            }
            StyleTableOrder orderType = (StyleTableOrder)order;
            switch (orderType)
            {
                case StyleTableOrder.Line:
                    return AttributeType.LineStyle;
                case StyleTableOrder.Label:
                    return AttributeType.LabelStyle;
                case StyleTableOrder.Table:
                    return AttributeType.Table;
            }
            // can't get here
            throw new NotImplementedException();
        }

    }
}
