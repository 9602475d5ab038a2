/*
 * Holds one blip: a reference to an IGraphicObject with an X, Y, Z position, a CPBlipType, an
 * optional color and an integer index, all set through the constructor. Position, color and index
 * stay writable afterwards, while the graphic object and type can only be set by the constructor.
 */
using OpenTK; using OpenTK.Graphics;  using OpenTK.Graphics.OpenGL;
using System;
using System.Runtime.Serialization.Formatters.Binary;
using SysaNix;
using TortaTix;
using System.Drawing;
using CPEngineControl.Interfaces;
using TortaTix.Point;
using CPEngineControl.OpenGL;
using CPEngineControl.Drawable;

namespace CPEngineControl
{
    public class CPBlip
    {
        //***********************************************
        //  public properties
        //***********************************************
        public CPBlipType BlipType { get; private set; }

        public IGraphicObject GraphicObject { get; private set; }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public Color? Color { get; set; }

        /// <summary>
        /// Defaults to -1 when the constructor is called without an idx argument.
        /// </summary>
        public Int32 Idx { get; set; }

        //***********************************************
        //  constructor
        //***********************************************
        public CPBlip(IGraphicObject graphicObject, double x, double y, double z, CPBlipType type, int idx = -1, System.Nullable<Color> color = null)
        {
            GraphicObject = graphicObject;
            X = x;
            Y = y;
            Z = z;
            BlipType = type;
            Color = color;
            Idx = idx;
        }
    }
}
