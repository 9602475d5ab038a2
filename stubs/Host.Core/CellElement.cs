// Stand-in for the host program's COM-style object model: an instance of a library cell: the cell's elements
// (points in master units) moved so the cell's origin lies at the instance's, not yet in any model.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using Bentley.Geometry;
using Bentley.Internal.MicroStation.Elements;

namespace Bentley.Interop.MicroStationDGN
{
    public class CellElement : Element, ComplexElement
    {
        private class Part
        {
            public Bentley.Internal.MicroStation.Elements.Element.ElementType Type;
            public List<DPoint3d> Points;
            public string Text;
        }

        private readonly List<Part> m_parts;

        private readonly List<Element> m_subElements;

        public CellElement (string name, Bentley.Internal.MicroStation.ModelReference cell, Point3d origin)
            : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.CellHeader)
        {
            Name = name;
            m_parts = cell.Elements.Select (e => new Part { Type = e.Type, Points = e.Points.Select (p => Point3d.FromUors (p, cell)).Select (p => new DPoint3d (p.X + origin.X, p.Y + origin.Y, p.Z + origin.Z)).ToList (), Text = e.Text }).ToList ();
            // The header holds the instance's origin.
            Points.Add (new DPoint3d (origin.X, origin.Y, origin.Z));
        }

        /// <summary>A cell made of the elements (ApplicationClass.CreateCellElement1).</summary>
        public CellElement (string name, Element[] elements, Point3d origin, bool isPointCell)
            : base (Bentley.Internal.MicroStation.Elements.Element.ElementType.CellHeader)
        {
            Name = name;
            m_parts = new List<Part> ();
            m_subElements = new List<Element> (elements);
            Points.Add (new DPoint3d (origin.X, origin.Y, origin.Z));
            IsPointCell = isPointCell;
        }

        /// <summary>A cell of a model: its header and the components that follow it.</summary>
        internal CellElement (Bentley.Internal.MicroStation.Elements.Element header) : base (header)
        {
            Name = header.Text;
            m_parts = new List<Part> ();
            m_subElements = new List<Element> ();
            Bentley.Internal.MicroStation.ModelReference model = header.GetModelReference ();
            for (int i = model.Elements.IndexOf (header) + 1; i > 0 && i < model.Elements.Count && model.Elements[i].IsComplexComponent; i++)
                m_subElements.Add (FromInternal (model.Elements[i]));
        }

        public string Name { get; set; }

        public Matrix3d Rotation { get; set; } = Matrix3d.Identity;

        /// <summary>The cell's origin: its first point (set: the cell moves there).</summary>
        public Point3d Origin
        {
            get { return Points.Count > 0 ? Point3d.FromDPoint3d (Points[0]) : RangeLow; }
            set
            {
                Point3d origin = Origin;
                Point3d offset = new Point3d { X = value.X - origin.X, Y = value.Y - origin.Y, Z = value.Z - origin.Z };
                Move (ref offset);
            }
        }

        /// <summary>A point cell becomes a graphic cell.</summary>
        public void ConvertToGraphicCell ()
        {
            IsPointCell = false;
        }

        private int m_current = -1;

        public void ResetElementEnumeration ()
        {
            m_current = -1;
        }

        /// <summary>Steps to the cell's next component; false past the last.</summary>
        public bool MoveToNextElement (bool enterComplex = false)
        {
            return null != m_subElements && ++m_current < m_subElements.Count;
        }

        /// <summary>As above; the stand-in's cells are one level deep, so the depth is 0.</summary>
        public bool MoveToNextElement (bool enterComplex, int depth)
        {
            return MoveToNextElement (enterComplex);
        }

        /// <summary>As above, giving the depth of the component reached (0: the stand-in's cells are one level deep).</summary>
        public bool MoveToNextElement (bool enterComplex, ref int depth)
        {
            depth = 0;
            return MoveToNextElement (enterComplex);
        }

        /// <summary>Takes the current component out of the cell (and its model).</summary>
        public void DeleteCurrentElement ()
        {
            Element element = m_subElements[m_current];
            m_subElements.RemoveAt (m_current--);
            if (null != element.Internal)
                element.Internal.GetModelReference ().Elements.Remove (element.Internal);
        }

        /// <summary>Turns the cell about the pivot by the angles (radians; about z in plan).</summary>
        public void Rotate (ref Point3d pivot, double angleX, double angleY, double angleZ)
        {
            double cos = Math.Cos (angleZ), sin = Math.Sin (angleZ);
            Point3d p0 = pivot;
            Func<DPoint3d, DPoint3d> turn = p => new DPoint3d (p0.X + (p.X - p0.X) * cos - (p.Y - p0.Y) * sin, p0.Y + (p.X - p0.X) * sin + (p.Y - p0.Y) * cos, p.Z);
            for (int i = 0; i < Points.Count; i++)
                Points[i] = turn (Points[i]);
            foreach (Part part in m_parts)
                for (int i = 0; i < part.Points.Count; i++)
                    part.Points[i] = turn (part.Points[i]);
            if (null != m_subElements)
                foreach (Element element in m_subElements)
                    for (int i = 0; i < element.Points.Count; i++)
                        element.Points[i] = turn (element.Points[i]);
            double angle = Rotation.AngleXY + angleZ;
            Rotation = new Matrix3d { RowX = new Point3d { X = Math.Cos (angle), Y = -Math.Sin (angle) }, RowY = new Point3d { X = Math.Sin (angle), Y = Math.Cos (angle) }, RowZ = new Point3d { Z = 1 } };
        }

        public void Rotate (Point3d pivot, double angleX, double angleY, double angleZ)
        {
            Rotate (ref pivot, angleX, angleY, angleZ);
        }

        /// <summary>Writes the header and its components back to the model.</summary>
        public override void Rewrite ()
        {
            base.Rewrite ();
            if (null != m_subElements)
                foreach (Element element in m_subElements)
                    element.Rewrite ();
        }

        public override Range3d Range
        {
            get { return new Range3d { Low = RangeLow, High = RangeHigh }; }
        }

        public bool IsPointCell { get; private set; }

        /// <summary>The elements of a cell made of elements.</summary>
        public ElementEnumerator GetSubElements ()
        {
            return new ElementEnumerator (m_subElements ?? new List<Element> ());
        }

        /// <summary>Appends the element to the cell: to the model too when the cell is in one.</summary>
        public void AppendToCellOfCurrentElement (Element element)
        {
            m_subElements.Add (element);
            if (0 != ID)
                element.AddToModel (ModelReference.Internal).IsComplexComponent = true;
        }

        /// <summary>A cell is added as its header (text: the cell's name) and its components: its elements, or a library cell's parts.</summary>
        internal override Bentley.Internal.MicroStation.Elements.Element AddToModel (Bentley.Internal.MicroStation.ModelReference model)
        {
            Text = Name;
            Bentley.Internal.MicroStation.Elements.Element header = base.AddToModel (model);
            int before = model.Elements.Count;
            if (null == m_subElements)
                AddTo (model);
            else
                foreach (Element element in m_subElements)
                    element.AddToModel (model);
            for (int i = before; i < model.Elements.Count; i++)
            {
                model.Elements[i].IsComplexComponent = true;
                ((Bentley.Internal.MicroStation.Elements.Cell)header).Components.Add (model.Elements[i]);
            }
            return header;
        }

        /// <summary>The smallest x and y and the largest of the cell's points.</summary>
        public Point3d RangeLow
        {
            get { return new Point3d { X = AllPoints ().Min (p => p.X), Y = AllPoints ().Min (p => p.Y), Z = AllPoints ().Min (p => p.Z) }; }
        }

        public Point3d RangeHigh
        {
            get { return new Point3d { X = AllPoints ().Max (p => p.X), Y = AllPoints ().Max (p => p.Y), Z = AllPoints ().Max (p => p.Z) }; }
        }

        private IEnumerable<DPoint3d> AllPoints ()
        {
            IEnumerable<DPoint3d> points = m_parts.SelectMany (p => p.Points).Concat (null == m_subElements ? Enumerable.Empty<DPoint3d> () : m_subElements.SelectMany (e => e.Points));
            return points.Any () ? points : new[] { new DPoint3d (0, 0, 0) };
        }

        public override void Move (ref Point3d offset)
        {
            base.Move (ref offset);
            if (null != m_subElements)
                foreach (Element element in m_subElements)
                    element.Move (ref offset);
            foreach (Part part in m_parts)
                for (int i = 0; i < part.Points.Count; i++)
                    part.Points[i] = new DPoint3d (part.Points[i].X + offset.X, part.Points[i].Y + offset.Y, part.Points[i].Z + offset.Z);
        }

        /// <summary>Sets the text of the cell's text elements that read oldText; the count of those changed.</summary>
        public int ReplaceText (string oldText, string newText)
        {
            int count = 0;
            foreach (Part part in m_parts.Where (p => null != p.Text && p.Text == oldText))
            {
                part.Text = newText;
                ++count;
            }
            return count;
        }

        /// <summary>Adds the cell's elements to the model; the first of them, null when the cell is empty.</summary>
        public Bentley.Internal.MicroStation.Elements.Element AddTo (Bentley.Internal.MicroStation.ModelReference model)
        {
            Bentley.Internal.MicroStation.Elements.Element first = null;
            foreach (Part part in m_parts)
            {
                Bentley.Internal.MicroStation.Elements.Element element = new Bentley.Internal.MicroStation.Elements.Element (model, part.Type);
                element.Text = part.Text;
                foreach (DPoint3d point in part.Points)
                    element.Points.Add (Point3d.FromDPoint3d (point).ToUors (model));
                first = first ?? element;
            }
            return first;
        }

        /// <summary>Draws the cell's lines, fitted to the picture, into a .png file.</summary>
        public void DrawToFile (string fileName, int width, int height, bool drawBackground)
        {
            using (Bitmap bitmap = new Bitmap (width, height))
            using (Graphics graphics = Graphics.FromImage (bitmap))
            {
                graphics.Clear (drawBackground ? System.Drawing.Color.Black : System.Drawing.Color.Transparent);
                Point3d low = RangeLow, high = RangeHigh;
                double scale = Math.Min ((width - 1) / Math.Max (high.X - low.X, 1e-9), (height - 1) / Math.Max (high.Y - low.Y, 1e-9));
                foreach (Part part in m_parts.Where (p => p.Points.Count > 1))
                    graphics.DrawLines (Pens.White, part.Points.Select (p => new PointF ((float)((p.X - low.X) * scale), (float)(height - 1 - (p.Y - low.Y) * scale))).ToArray ());
                bitmap.Save (fileName, ImageFormat.Png);
            }
        }
    }
}
