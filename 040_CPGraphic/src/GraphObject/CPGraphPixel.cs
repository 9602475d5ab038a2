/*
 * Represents a single point drawn as one pixel at PtOrigin. Its colour follows the style's colour
 * attribute 0 until a colour is set explicitly. PopulateDrawableCollection emits a Begin, Pixel,
 * point, PixelEnd, End sequence, and snapping and blips both expose only the origin. Serialization
 * writes the base data, then the colour as an ARGB int, then the origin.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using TortaTix.Point;
using CPGraphic.Layer;
using CPGraphic.Style;
using GraphType = CPGraphic.GraphObject.GraphType;

namespace CPGraphic.GraphObject
{
    /// <summary>
    /// Graph Pixel
    /// </summary>
    public class CPGraphPixel : CPExtendedGraphObject
    {
        #region Properties

      public Color Color
        {
            // Until the setter runs, the colour comes from the style's colour-only attribute 0.
            // Any assignment sets useColorAttribute, and nothing in this class clears it again.
            get { return useColorAttribute ? color : Style.GetColorOnlyAttribute(0).Color; }
          set
          {
              useColorAttribute = true;
              color = value;
          }
        }
      private Color color;
      private bool useColorAttribute;
      #endregion


        #region Ctor

        public CPGraphPixel(CPLayer layer = null, CPStyle style = null, CPPoint3D origin = null, bool bAddToLayer = true)
            : base(layer, style, GraphType.Pixel, bAddToLayer)
        {
            Style = style;
            DrawableCollection = new CPDrawableCollection();
            PtOrigin = origin;
        }

        public CPGraphPixel(CPGraphPixel pixel)
            : base(pixel)
        {
            Style = pixel.Style;
            // Assigning through Color sets the override flag, so the copy keeps a fixed colour
            // even when the source followed its style.
            Color = pixel.Color;
            DrawableCollection = new CPDrawableCollection();
            PtOrigin = pixel.PtOrigin;
        }
        #endregion

        #region Methods

        public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink)
        {
            DrawableCollection.Clear();

            // If Begin or Pixel cannot be added, the partly filled collection is returned at once,
            // without the End marker.
            var success = DrawableCollection.AddDrawableFormat(DrawableType.Begin, this);
            if (success != CPStatus.OK) return DrawableCollection;

            success = DrawableCollection.AddDrawable(DrawableType.Pixel);
            if (success != CPStatus.OK) return DrawableCollection;

            DrawableCollection.AddDrawablePoint(PtOrigin.X, PtOrigin.Y, PtOrigin.Z);

            DrawableCollection.AddDrawable(DrawableType.PixelEnd);

            if (isLink)
                DrawableCollection.AddDrawableFormat(DrawableType.AlphaColor, GraphDoc.Settings.DrawingSettings.AlphaColorForLinks);

            DrawableCollection.AddDrawable(DrawableType.End);

            return DrawableCollection;
       }

       /// <summary>
       /// Only vertex snapping is offered, and GetSnapPoint answers it with a new point at the
       /// origin.
       /// </summary>
       public override bool AcceptSnapType(SnapType type)
       {
           return type == SnapType.Vertex;
       }

       public override CPPoint3D GetSnapPoint(SnapType snapType, CPPoint3D cursorPosition, CPPoint3D origin = null)
       {
           if(snapType == SnapType.Vertex)
               return new CPPoint3D(PtOrigin);
           return base.GetSnapPoint(snapType, cursorPosition, origin);
       }

       /// <summary>
       /// The single blip is an EndPoint at the origin.
       /// </summary>
       protected override List<CPBlip> CalculateBlips(CPObjectFilter filter)
       {
           var retBlips = new List<CPBlip>
               {
                   new CPBlip(this, PtOrigin.X, PtOrigin.Y, PtOrigin.Z, CPBlipType.EndPoint)
               };
           return retBlips;
       }
       
        public override string ToString()
        {
            var sLabel = base.ToString() + "\n" + Color + "\n" + PtOrigin.ToString();
            return sLabel;
        }
        /// <summary>
        /// Deserialize this pixel graph from a binary stream.
        /// </summary>
        /// <param name="binStream">Binary stream.</param>
        public override void SerializeIn(BinaryReader binStream)
        {
            //Deserialize graph from a pixel
            base.SerializeIn(binStream);

            // Colour and origin are read only for version 1.
            if (Version != 1)
                return;

            // Reading the colour through the setter also turns the override on, so a loaded pixel
            // no longer follows its style.
            Color = Color.FromArgb(binStream.ReadInt32());
            // A new point is created to receive the stored coordinates.
            PtOrigin = new CPPoint3D();
            PtOrigin.SerializeIn(binStream);
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            //Serailize Pixel properties
            base.SerializeOut(binStream);
            // Writes the resolved colour, which may come from the style. The order, ARGB first and
            // then the origin, matches SerializeIn.
            binStream.Write(Color.ToArgb());
            PtOrigin.SerializeOut(binStream);
        }
        #endregion
    }
}
