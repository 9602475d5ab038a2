/*
 * Defines a table style whose settings live in three attribute slots held by the base CPStyle: a
 * label attribute, a table attribute and a line attribute. Each slot is addressed by a
 * StyleTableOrder value cast to a byte. Every public property reads from the attribute currently
 * in its slot and writes by handing an attribute back through SetAttribute. Label properties build
 * a copy of the current label attribute and change one field on it. Table and line properties
 * instead change the attribute returned by the getter, raise the matching flag and store it again.
 * The named constructor creates default attributes, registers them in the drawing settings'
 * attribute container and fills the slots, and GetAttributeTypeAt tells callers which attribute
 * type belongs in each slot.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using SysaNix;
using TortaTix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.General;
using CPGraphic.Document.Settings;
using CPGraphic.Layer;
using CPGraphic.Attribute;
using CPGraphic.GraphObject;
namespace CPGraphic.Style
{
    /// <summary>
    /// Style of type StyleType.Table: NumRows and NumColumns are plain properties on the object,
    /// while every other setting is read from and written to the attribute slots.
    /// </summary>
    public class CPStyleTable : CPStyle
    {
        /// <summary>
        /// Fetched from the label slot on each access, so every label getter sees the attribute
        /// that a setter last stored there.
        /// </summary>
        protected CPAttributeLabel AttrLabel { get { return this.GetLabelAttribute((byte)StyleTableOrder.Label); } }
        public Color LabelColor
        {
            get { return this.AttrLabel.Color; }
            set
            {
                // The copy is built from the current label attribute with a null second argument,
                // and only the copy is changed; SetAttribute then puts it into the label slot, so
                // this setter does not alter the earlier attribute object. Every label setter
                // below follows the same copy, change one field, store sequence.
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Color = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public CPAngle LabelRotation
        {
            // The label attribute keeps the angle as a number in radians; a new CPAngle is wrapped
            // around it on each read, and the setter stores value.Radian back.
            get { return new CPAngle(this.AttrLabel.Rotation); }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Rotation = value.Radian;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public String FontName
        {
            get { return this.AttrLabel.FontName; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.FontName = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public bool FontBold
        {
            get { return this.AttrLabel.Bold; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Bold = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public bool FontItalic
        {
            get { return this.AttrLabel.Italic; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Italic = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public bool FontUnderline
        {
            get { return this.AttrLabel.Underline; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Underline = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }

        public bool FontStriked
        {
            get { return this.AttrLabel.Striked; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Striked = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }

        public double LabelHeight
        {
            get { return this.AttrLabel.Height; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Height = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public double LabelWidth
        {
            get { return this.AttrLabel.Width; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Width = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public Font.TextAlignment LabelAlignment
        {
            get { return this.AttrLabel.Alignment; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.Alignment = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        /// <summary>
        /// Both displacements start at 0 when the named constructor is used.
        /// </summary>
        public double LabelDisplacementX
        {
            get { return this.AttrLabel.DisplacementX; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.DisplacementX = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }
        public double LabelDisplacementY
        {
            get { return this.AttrLabel.DisplacementY; }
            set
            {
                CPAttributeLabel attr = new CPAttributeLabel(this.AttrLabel, null);
                attr.DisplacementY = value;
                this.SetAttribute(attr, (byte)StyleTableOrder.Label);
            }
        }

        /// <summary>
        /// These are kept only on this object and not in any attribute slot, so SetAttribute never
        /// sees them; they start at 0 because neither constructor sets them.
        /// </summary>
        public int NumRows { get; set; }
        public int NumColumns { get; set; }

        public CPAngle Rotation
        {
            // Rotation is kept in radians in the table attribute and wrapped in a new CPAngle on
            // each read.
            get { return new CPAngle(this.GetTableAttribute((byte)StyleTableOrder.Table).Rotation); }
            set
            {
                // Unlike the label setters, this changes the attribute object returned by
                // GetTableAttribute itself rather than a copy.
                CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
                attr.Rotation = value.Radian;
                // The value is paired with the Rotation flag on the attribute; each table setter
                // below raises the flag of the same name as the field it writes.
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
            get { return this.GetTableAttribute((byte)StyleTableOrder.Table).TopMargin; }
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
            get { return this.GetTableAttribute((byte)StyleTableOrder.Table).BottomMargin; }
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
            get { return this.GetTableAttribute((byte)StyleTableOrder.Table).LeftMargin; }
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
            get { return this.GetTableAttribute((byte)StyleTableOrder.Table).RightMargin; }
            set
            {
                CPAttributeTable attr = this.GetTableAttribute((byte)StyleTableOrder.Table);
                attr.RightMargin = value;
                attr[AttributeTableFlagType.RightMargin] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Table);
            }
        }

        public Color LineColor
        {
            get { return this.GetLineAttribute((byte)StyleTableOrder.Line).Color; }
            set
            {
                // Line setters use the same in-place change as the table setters, raising
                // AttributeLineFlagType flags instead.
                CPAttributeLine attr = this.GetLineAttribute((byte)StyleTableOrder.Line);
                attr.Color = value;
                attr[AttributeLineFlagType.Color] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Line);
            }
        }
        public Pattern.CPPatternLine LinePattern
        {
            get { return this.GetLineAttribute((byte)StyleTableOrder.Line).PatternLine; }
            set
            {
                CPAttributeLine attr = this.GetLineAttribute((byte)StyleTableOrder.Line);
                attr.PatternLine = value;
                attr[AttributeLineFlagType.Pattern] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Line);
            }
        }
        public double LineThickness
        {
            get { return this.GetLineAttribute((byte)StyleTableOrder.Line).Thickness; }
            set
            {
                CPAttributeLine attr = this.GetLineAttribute((byte)StyleTableOrder.Line);
                attr.Thickness = value;
                attr[AttributeLineFlagType.Thickness] = true;
                this.SetAttribute(attr, (byte)StyleTableOrder.Line);
            }
        }


        /// <summary>
        /// Passes an empty name and description to the base and creates no attributes, so the three
        /// slots hold whatever the base constructor leaves there.
        /// </summary>
        public CPStyleTable(CPDrawingSettings drawingSettings)
            : base(StyleType.Table, "", "", drawingSettings)
        {
        }
        public CPStyleTable(String name, String description, CPDrawingSettings drawingSettings)
            : base(StyleType.Table, name, description, drawingSettings)
        {
            // The line pattern is looked up in the drawing settings' pattern collection by a fixed
            // Guid and used only for the default line attribute.
            Pattern.CPPatternLine pattern = drawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));

            // Default label: white, with both displacements set to 0.
            CPAttributeLabel attrLabel = new CPAttributeLabel(Color.White, drawingSettings);
            attrLabel.DisplacementX = 0;
            attrLabel.DisplacementY = 0;
            // The object returned by Add, cast back to the label type, replaces the local one, so
            // the slot receives the instance the container hands back rather than necessarily the
            // one just built.
            attrLabel = (CPAttributeLabel)DrawingSettings.AttributeContainer.Add(attrLabel);
            CPAttributeTable attrTable = new CPAttributeTable(drawingSettings);
            attrTable = (CPAttributeTable)DrawingSettings.AttributeContainer.Add(attrTable);
            // Default line: white, the pattern found above, thickness 1.0.
            CPAttributeLine attrLine = new CPAttributeLine(Color.White, pattern, 1.0, drawingSettings);
            attrLine = (CPAttributeLine)DrawingSettings.AttributeContainer.Add(attrLine);

            // Which slot each attribute lands in comes from the StyleTableOrder value, not from
            // the order of these calls.
            this.SetAttribute(attrLabel, (byte)StyleTableOrder.Label);
            this.SetAttribute(attrLine, (byte)StyleTableOrder.Line);
            this.SetAttribute(attrTable, (byte)StyleTableOrder.Table);
        }

        /// <summary>
        /// Callers pass a slot position as an int and get back the attribute type this style
        /// expects in that slot.
        /// </summary>
        public override AttributeType GetAttributeTypeAt(int order)
        {
            // The bound is the number of StyleTableOrder members, which treats the enum values as
            // positions 0 to count minus one; for example an order of -1, or one equal to the
            // count, throws IndexOutOfRangeException before the cast.
            if (order < 0 || order >= Enum.GetValues(typeof(StyleTableOrder)).Length)
            {
                throw new IndexOutOfRangeException();
            }
            // An in-range order that matches none of the three cases falls out of the switch to
            // the NotImplementedException below.
            StyleTableOrder orderType = (StyleTableOrder)order;
            switch (orderType)
            {
                case StyleTableOrder.Line:
                    return AttributeType.Line;
                case StyleTableOrder.Label:
                    return AttributeType.Label;
                case StyleTableOrder.Table:
                    return AttributeType.Table;
            }
            // can't get here
            throw new NotImplementedException();
        }
    }
}
