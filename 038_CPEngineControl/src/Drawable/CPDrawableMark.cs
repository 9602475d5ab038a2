/*
 * Describes a positioned mark with a text, mark and number colors, a size, a font and a flag for
 * showing the number. Position, text, colors and flag are fixed by the constructor, while font and
 * size stay writable.
 */
using SysaNix;
using OpenTK.Graphics.OpenGL;
using System;
using System.Drawing;

namespace CPEngineControl.Drawable
{
    public class CPDrawableMark : CPDrawable
    {

        //**********************************************
        //  public properties
        //**********************************************
        public Double X { get; private set; }

        public Double Y { get; private set; }

        public Double Z { get; private set; }

        public String Text { get; private set; }

        public Color MarkColor { get; private set; }

        public Color NumberColor { get; private set; }

        public bool ShowNumber { get; private set; }

        public Font TextFont { get; set; }

        public int MarkSize { get; set; }

        
        //**********************************************
        //  constructor
        //**********************************************
        internal CPDrawableMark(double x, double y, double z, String text, Color markColor, int markSize, Color numberColor, Font textFont, bool showNumber) : base(DrawableType.Mark)
        {
            X = x;
            Y = y;
            Z = z;
            Text = text;
            this.MarkColor = markColor;
            this.NumberColor = numberColor;
            this.ShowNumber = showNumber;
            this.MarkSize = markSize;
            this.TextFont = textFont;
        }

        //**********************************************
        //  public methods
        //**********************************************
        public override bool IsValid()
        {
            // Valid only when Text is not null and neither X nor Y is positive infinity; Z and the
            // other fields are not checked, and the constructor itself rejects nothing.
            return (base.IsValid() && Text != null && X != double.PositiveInfinity && Y != double.PositiveInfinity);
        }

        public override string ToString()
        {
            // X is printed with two decimals and Y with six, and Z is left out, so (1.5, 2, 3)
            // with text "A" appends " Name=[A] X=[1.50] Y=[2.000000]" after the base text.
            return base.ToString() + " Name=[" + Text.ToString() + "] X=[" + X.ToString("F2") + "] Y=[" + Y.ToString("F6") + "]";
        }
    }
}
