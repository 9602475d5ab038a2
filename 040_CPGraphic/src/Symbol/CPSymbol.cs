/*
 * Represents a named symbol built from geometric objects, with a graphic form that is created on
 * demand. Items are added with AddItem, and GetGraphSymbol builds a CPGraphSymbol from them the
 * first time it is asked, turning each polyline or arc into a graphic object with a green line
 * attribute. The copy constructor copies every item and leaves the graphic form to be rebuilt,
 * while equality, hashing and ToString all go by Name. SerializeOut and SerializeIn write and read
 * the base data, the Reserved flag, the items and the number in that same order.
 */
using System;
using SysaNix;
using TortaTix.General;
using TortaTix.BasicObjects;
using System.IO;
using CPGraphic.Document.Settings;
using CPGraphic.GraphObject;
using CPGraphic.Attribute;
using TortaTix.Point;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;

namespace CPGraphic.Symbol
{
    /// <summary>
    /// Property grids use CPSymbolTypeEditor to edit values of this type.
    /// </summary>
    [Editor(typeof(CPSymbolTypeEditor), typeof(UITypeEditor))]
    public class CPSymbol: CPNameable
    {
        #region attributes

        /// <summary>
        /// Source geometry; graphSymbol is derived from these items.
        /// </summary>
        private CPGeomObjectCollection items;
        /// <summary>
        /// Null until CreateGraphSymbol runs; AddItem does not clear it, so items added after it is
        /// built do not appear in it until CreateGraphSymbol is called again.
        /// </summary>
        private CPGraphSymbol graphSymbol;
        #endregion
        #region properties
        /// <summary>
        /// Stored as the base Parent, so the drawing settings also serve as this symbol's parent
        /// and the getter casts Parent back.
        /// </summary>
        public CPDrawingSettings DrawingSettings { get { return (CPDrawingSettings)Parent; } private set { Parent = value; } }
        /// <summary>
        /// Null means no number; the binary format writes that as -1.
        /// </summary>
        public uint? Number { get; set; }
        public bool Reserved { get; set; }
        #endregion

        #region constructors

        public CPSymbol(String name, String description, CPDrawingSettings drawingSettings)
            :
            base(ObjectType.Symbol, name, description, 1) // ID2 = 1
        {
            DrawingSettings = drawingSettings;
            Reserved = false;
            items = new CPGeomObjectCollection();
            graphSymbol = null;
            Number = null;
        }
        public CPSymbol(CPSymbol symbol, CPDrawingSettings drawingSettings)
            :
            base(symbol)
        {
            DrawingSettings = drawingSettings;
            Reserved = symbol.Reserved;
            items = new CPGeomObjectCollection();
            // Items are copied one by one with Copy, and graphSymbol starts null so the copy
            // builds its own graphic form.
            foreach (CPGeomObject o in symbol.items)
            {
                CPGeomObject co = o.Copy();
                items.Add(co);
            }
            graphSymbol = null;
            Number = symbol.Number; // copy the number of the old symbol!
        }

        #endregion

        #region Methods

        public void AddItem(CPGeomObject obj)
        {
            items.Add(obj);
        }
        public void CreateGraphSymbol()
        {
            // graphSymbol is assigned before the loop, so if an unsupported item throws, the field
            // already holds the objects added up to that point and GetGraphSymbol returns that
            // without rebuilding.
            graphSymbol = new CPGraphSymbol("", "");
            Pattern.CPPatternLine pattern = DrawingSettings.PatternCollection.Get(new Guid("2933fdf4-2a38-102f-8ea9-9b54d11b1517"));
            foreach (CPGeomObject o in items)
            {
                switch (o.GeometricType)
                {
                    case TortaTix.General.GeometricType.Polyline:
                        CPPolyline polyline = (CPPolyline)o;
                        CPGraphPolyline graphPolyline = new CPGraphPolyline(null, null, polyline, polyline.PolylineType, true);
                        // Each supported item gets its own new green line attribute of thickness
                        // 1.0, set at attribute position 0.
                        CPAttributeLine attrLine = new CPAttributeLine(Color.Green, pattern, 1.0, DrawingSettings);
                        graphPolyline.SetAttribute(attrLine, 0);
                        graphSymbol.AddGraphObj(graphPolyline);
                        break;
                    case TortaTix.General.GeometricType.Arc:
                        CPArc arc = (CPArc)o;
                        CPGraphArc graphArc = new CPGraphArc(null, null, arc, false);
                        CPAttributeLine attrLineArc = new CPAttributeLine(Color.Green, pattern, 1.0, DrawingSettings);
                        graphArc.SetAttribute(attrLineArc, 0);
                        graphSymbol.AddGraphObj(graphArc);
                        break;
                    default:
                        throw new NotImplementedException("CreateGraphSymbol: This geometric object type is not supported");
                }
            }

        }

        /// <summary>
        /// return the graphic symbol (and try to create it, if there isn't one)
        /// </summary>
        /// <returns></returns>
        public CPGraphSymbol GetGraphSymbol()
        {
            if (graphSymbol == null)
            {
                CreateGraphSymbol();
            }
            return graphSymbol;
        }

        /// <summary>
        /// Scales the symbol in x,y,z direction to scale
        /// </summary>
        /// <param name="scale "></param>
        public void SizeWorld(double scale)
        {
            // Nothing happens if the graphic form has not been built; this method does not build
            // it.
            if (graphSymbol != null)
            {
                graphSymbol.DefineMaxMin(); //zuerst muss min und max ermittelt werden

                // Only the bounding points are scaled, about the origin: with scale 2, a PtMax of
                // (1, 3, 0) becomes (2, 6, 0) and a PtMin of (-1, -1, 0) becomes (-2, -2, 0).
                graphSymbol.PtMax.X = graphSymbol.PtMax.X * scale;
                graphSymbol.PtMax.Y = graphSymbol.PtMax.Y * scale;
                graphSymbol.PtMax.Z = graphSymbol.PtMax.Z * scale;

                graphSymbol.PtMin.X = graphSymbol.PtMin.X * scale;
                graphSymbol.PtMin.Y = graphSymbol.PtMin.Y * scale;
                graphSymbol.PtMin.Z = graphSymbol.PtMin.Z * scale;
            }
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The hash comes from Name, the same value that Equals compares.
        /// </summary>
        public override Int32 GetHashCode()
        {
            return Name == null ? 0 : Name.GetHashCode();
        }
        public override String ToString()
        {
            return Name;
        }
        public override Boolean Equals(Object external)
        {
            // Anything that is not a CPSymbol is not equal.
            CPSymbol other = external as CPSymbol;
            return other != null && this.Name == other.Name;
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            Reserved = binStream.ReadBoolean();
            items.SerializeIn(binStream);
            // Read back as a signed int, so -1 or any other negative value gives null. A Number
            // above int.MaxValue is written as a uint of the same four bytes and reads back
            // negative; for example 3000000000 reads as -1294967296 and becomes null.
            int number = binStream.ReadInt32();
            if (number < 0) Number = null;
            else Number = (uint)number;
        }
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(Reserved);
            items.SerializeOut(binStream);
            // The order must match SerializeIn: base data, Reserved, items, then the number as
            // four bytes.
            if (Number == null) binStream.Write(-1);
            else binStream.Write(Number.Value);
        }

        #endregion
    }
}
