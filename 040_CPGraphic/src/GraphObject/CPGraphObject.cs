/*
 * Defines the base class for graphic objects that sit on a layer. It holds selection flags and an
 * axis-aligned bounding box (PtMin/PtMax) that is reset to an empty state and then widened point
 * by point. It also reads and writes its graph type and bounds after the base object's data in a
 * binary stream. Scale, precision and visibility are read through the owning layer and its
 * document. Most geometric operations are virtual members whose base versions return null, false
 * or 0, do nothing, or throw.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using SysaNix;
using CPEngineControl;
using CPEngineControl.Drawable;
using CPEngineControl.Interfaces;
using TortaTix.Point;
using CPGraphic.Document;
using CPGraphic.Layer;

namespace CPGraphic.GraphObject
{
    public class CPGraphObject : CPObject, IGraphicObject
    {
        #region Properties

        public CPDrawableCollection DrawableCollection { get; set; }

        public GraphType GraphType { get; set; }

        public CPLayer Layer { get; set; }

        public virtual CPPoint3D PtOrigin
        {
            get; set;
        }

        /// <summary>
        /// Returns null when the object has no layer, whereas CurrentScale, LinearPrecision,
        /// AngularPrecision and Visible below dereference Layer directly and need a layer (and, for
        /// the first three, a document) to be set.
        /// </summary>
        public virtual CPGraphDoc GraphDoc
        {
            get
            {
                return Layer == null ? null : Layer.GraphDoc;
            }
        }

        public int CurrentScale
        {
            get
            {
                return Layer.GraphDoc.CurrentScale;
            }
        }

        public int LinearPrecision
        {
            get
            {
                return Layer.GraphDoc.Settings.LinearPrecision;
            }
        }

        public int AngularPrecision
        {
            get
            {
                return Layer.GraphDoc.Settings.AngularPrecision;
            }
        }

        public CPObject Reference { get; set; }

        [DefaultValue(false)]
        public bool Construction { get; set; }

        public string GuidStr
        {
            get
            {
                return Guid.ToString();
            }
        }

        public virtual bool Visible
        {
            get { return Layer.Visible; }
        }

        private bool isSelectable = true;

        private bool selected;

        private bool selectedAux;

        private bool canMove = true;

        public virtual bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }

        public virtual bool SelectedAux
        {
            get
            {
                return selectedAux;
            }
            // Unlike Selected, every assignment here flags the object for reload, even when the
            // value does not change.
            set
            {
                NeedReload = true;

                selectedAux = value;
            }
        }

        public bool NeedReload { get; set; }

        public CPPoint3D PtMax { get; set; }

        public CPPoint3D PtMin { get; set; }

        public IGraphicObject Owner
        {
            get;
            set;
        }

        public virtual object GetValue(GraphicValueType valueType)
        {
            return null;
        }

        public virtual bool IsSelectable
        {
            get
            {
                return isSelectable;
            }
            set
            {
                isSelectable = value;
            }
        }

        public bool CanMove
        {
            get
            {
                return canMove;
            }
            set
            {
                canMove = value;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The layer receives the object before the bounds, Reference and PtOrigin below are
        /// assigned.
        /// </summary>
        protected CPGraphObject(CPLayer layer, GraphType graphType, bool addToLayer = true, CPObject reference = null) : base(ObjectType.Graphic, 1)
        {
            GraphType = graphType;
            Layer = layer;

            if (addToLayer && Layer != null)
                layer.AddGraphObject(this, true);

            // Max starts at negative infinity and Min at positive infinity, so the first
            // UpdateMaxMin call replaces all six coordinates.
            PtMax = new CPPoint3D(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
            PtMin = new CPPoint3D(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
            Selected = false;
            selectedAux = false;
            NeedReload = false;
            Reference = reference;
            PtOrigin = new CPPoint3D(0.0, 0.0, 0.0);
        }

        /// <summary>
        /// Copies the graph type and makes new bound points, but keeps the same Layer and Reference
        /// objects. It does not register the copy with the layer and does not assign PtOrigin.
        /// </summary>
        protected CPGraphObject(CPGraphObject graphObject) : base(graphObject)
        {
            GraphType = graphObject.GraphType;
            Layer = (graphObject.Layer);

            PtMax = new CPPoint3D(graphObject.PtMax);
            PtMin = new CPPoint3D(graphObject.PtMin);
            Selected = false;
            NeedReload = false;
            Reference = (graphObject.Reference);
        }

        #endregion

        #region Methods

        public virtual CPStatus Explode()
        {
            return CPStatus.Missing_implementation;
        }

        public virtual Collection<CPPoint3D> GetPoints()
        {
            return null;
        }

        public virtual bool SuportOperation(string name)
        {
            return false;
        }

        public virtual bool IsClosed()
        {
            return false;
        }

        public virtual List<CPBlip> GetBlips(CPObjectFilter filter)
        {
            return null;
        }

        protected virtual List<CPBlip> CalculateBlips(CPObjectFilter filter)
        {
            return null;
        }

        public virtual double GetLength()
        {
            return 0;
        }

        public virtual bool ExtentObject(CPGraphObject baseObject, CPPoint3D ptExtensible)
        {
            return true;
        }

        /// <summary>
        /// The base version shifts only PtOrigin; PtMin and PtMax are left as they were.
        /// </summary>
        public virtual void MoveObject(CPPoint3D vector, bool recalculateDrawables = true)
        {
            PtOrigin.Move(vector);
        }

        public virtual void ScaleObject(double scale, CPPoint3D origin)
        {
        }

        public virtual void RotateObject(double rotRadian = 0.0)
        {
        }

        public virtual void RotateObject(double rotRadian, CPPoint3D rotOrigin)
        {
        }

        /// <summary>
        /// Resets the bounds in place rather than replacing the point objects, so any holder of
        /// PtMax or PtMin sees the reset.
        /// </summary>
        public virtual CPStatus InitMaxMin()
        {
            PtMax.X = double.NegativeInfinity;
            PtMax.Y = double.NegativeInfinity;
            PtMax.Z = double.NegativeInfinity;

            PtMin.X = double.PositiveInfinity;
            PtMin.Y = double.PositiveInfinity;
            PtMin.Z = double.PositiveInfinity;

            return CPStatus.OK;
        }

        /// <summary>
        /// Example: after InitMaxMin, (2,5,0) makes Min and Max both (2,5,0); then (-1,7,3) gives
        /// Min (-1,5,0) and Max (2,7,3).
        /// </summary>
        public virtual CPStatus UpdateMaxMin(double x, double y, double z)
        {
            PtMin.X = PtMin.X < x ? PtMin.X : x;
            PtMin.Y = PtMin.Y < y ? PtMin.Y : y;
            PtMin.Z = PtMin.Z < z ? PtMin.Z : z;

            PtMax.X = PtMax.X > x ? PtMax.X : x;
            PtMax.Y = PtMax.Y > y ? PtMax.Y : y;
            PtMax.Z = PtMax.Z > z ? PtMax.Z : z;

            return CPStatus.OK;
        }

        /// <summary>
        /// Only point drawables widen the box; other drawable types are skipped. With no point
        /// drawables the box stays empty, with Min above Max. DrawableCollection must be non-null
        /// for the loop.
        /// </summary>
        public virtual void CalculateMaxMin()
        {
            InitMaxMin();

            foreach (CPDrawable drawable in DrawableCollection)
            {
                if (drawable.DrawableType == DrawableType.Point)
                {
                    CPDrawablePoint dwgPoint = (CPDrawablePoint)drawable;
                    UpdateMaxMin(
                        dwgPoint.X,
                        dwgPoint.Y,
                        dwgPoint.Z);
                }
            }
        }

        public virtual bool AcceptSnapType(SnapType type)
        {
            return false;
        }

        /// <summary>
        /// The base version always throws, and the base AcceptSnapType reports no snap types, so
        /// only derived classes that override both give snap points.
        /// </summary>
        public virtual CPPoint3D GetSnapPoint(
            SnapType snapType,
            CPPoint3D cursorPosition,
            CPPoint3D origin = null)
        {
            throw new Exception();
        }

        public virtual CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter,
            bool isLink)
        {
            return null;
        }

        #endregion;

        #region Serialization


        /// <summary>
        /// The fields are read only when Version is 1; otherwise GraphType and the bounds keep
        /// their current values. The read order (int graph type, PtMax, PtMin) must match
        /// SerializeOut.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);

            if (Version == 1)
            {
                GraphType = (GraphType)binStream.ReadInt32();

                PtMax = new CPPoint3D();
                PtMax.SerializeIn(binStream);

                PtMin = new CPPoint3D();
                PtMin.SerializeIn(binStream);
            }
        }

        /// <summary>
        /// Writes unconditionally after the base data, in the order SerializeIn expects: graph type
        /// as an int, then PtMax, then PtMin.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);

            binStream.Write((int)GraphType);

            PtMax.SerializeOut(binStream);
            PtMin.SerializeOut(binStream);
        }

        #endregion
    }
}
