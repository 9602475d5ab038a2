/*
 * Attaches a non-empty text to a checked point position under the Text drawable type.
 */
using SysaNix;
using System;

namespace CPEngineControl.Drawable
{
    public class CPDrawableText : CPDrawablePoint
    {
        public String Text { get; private set; }

        internal CPDrawableText(string text, double x, double y, double z) : base(x, y, z, DrawableType.Text)
        {
            if (text == null || text == "")
                throw new ArgumentException("text cannot be empty nor null");

            Text = text;
        }

        public override bool IsValid()
        {
            // Repeats the constructor's null and empty test on top of the point's infinity test.
            return (base.IsValid() && Text != null && Text != "");
        }

        public override String ToString()
        {
            return base.ToString() + " Text[" + Text + "]";
        }
    }
}
