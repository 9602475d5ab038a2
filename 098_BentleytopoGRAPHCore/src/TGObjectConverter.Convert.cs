using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Bentley.Geometry;
using TortaTix.BasicObjects;
using TortaTix.Point;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;

namespace Bentley.topoGRAPH.Core
{
    /// <summary>
    /// The converter's public conversions. Each sets the level, construction and line style overrides it is given
    /// (clearing text style and weight) and draws through its Internal method. Between a Begin and its End the
    /// elements drawn become the components of one cell (block) or complex chain, which End makes and returns.
    /// </summary>
    public partial class TGObjectConverter
    {
        /// <summary>The open blocks and complexes, innermost last: the model's element count at Begin and the origin.</summary>
        private readonly Stack<KeyValuePair<int, CPPoint3D>> _openGroups = new Stack<KeyValuePair<int, CPPoint3D>>();

        /// <summary>The descriptor block text is handed over in (the stand-in host's descriptors are not owned).</summary>
        private static IntPtr s_blockTextDescr;

        public virtual int ConvertArc(ITGModel model, CPArc arc, Color color, Guid guid, int levelId, int linestyleId,
                                      [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            SetOverrides(levelId, linestyleId, isConstruction);
            return ConvertArcInternal(model, arc, color, guid);
        }

        public virtual int ConvertCircle(ITGModel model, CPArc arc, Color color, Guid guid, int levelId, int linestyleId,
                                         [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            SetOverrides(levelId, linestyleId, isConstruction);
            return ConvertCircleInternal(model, arc, color, guid);
        }

        public virtual int ConvertClothoid(ITGModel model, CPClothoid clothoid, Color color, Guid guid, int levelId, int linestyleId,
                                           [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            SetOverrides(levelId, linestyleId, isConstruction);
            return ConvertClothoidInternal(model, clothoid, color, guid);
        }

        public virtual int ConvertLine(ITGModel model, CPLine line, Color color, Guid guid, int levelId, int linestyleId,
                                       [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            SetOverrides(levelId, linestyleId, isConstruction);
            return ConvertLineInternal(model, line, color, guid);
        }

        public virtual int ConvertPixel(ITGModel model, CPPoint3D pt, Color color, Guid guid, int levelId, int linestyleId,
                                        [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            SetOverrides(levelId, linestyleId, isConstruction);
            return ConvertPixelInternal(model, pt, color, guid);
        }

        public virtual int ConvertPolyline(ITGModel model, CPPoint3DCollection points, Color color, Guid guid, int levelId, int linestyleId,
                                           [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            SetOverrides(levelId, linestyleId, isConstruction);
            return ConvertPolylineInternal(model, points, color, guid);
        }

        public virtual int ConvertBSpline(ITGModel model, CPPoint3D[] points, Color color, Guid guid, int levelId, int linestyleId,
                                          [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            SetOverrides(levelId, linestyleId, isConstruction);
            return ConvertBSplineInternal(model, points, color, guid);
        }

        /// <summary>
        /// 0 when the element is a spiral drawn here and spiralData is now its definition, else -1 (spiralData
        /// unchanged).
        /// </summary>
        public virtual int GetClothoidDataFromModel(ITGModel model, int id, ref CPTransitionSpiralData spiralData)
        {
            CPTransitionSpiralData spiral;
            lock (s_spirals)
                if (!s_spirals.TryGetValue(id, out spiral))
                    return -1;
            spiralData = spiral;
            return 0;
        }

        public virtual void ConvertBlockBegin(ITGModel model, CPPoint3D origin)
        {
            _openGroups.Push(new KeyValuePair<int, CPPoint3D>(model.GetModelReference().Elements.Count, origin));
            _IsBlockConvert = true;
        }

        /// <summary>
        /// The elements drawn since the block began become the components of a cell at the block's origin, on the
        /// level (when positive) and of the class given; the cell's id.
        /// </summary>
        public virtual int ConvertBlockEnd(ITGModel model, int levelId, [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            int id = EndGroup(model, HostElement.ElementType.CellHeader, levelId, isConstruction);
            _IsBlockConvert = _openGroups.Count > 0;
            return id;
        }

        public virtual void ConvertComplexBegin(ITGModel model)
        {
            _openGroups.Push(new KeyValuePair<int, CPPoint3D>(model.GetModelReference().Elements.Count, null));
            _IsComplexConvert = true;
        }

        public virtual int ConvertComplexEnd(ITGModel model, int levelId, [MarshalAs(UnmanagedType.U1)] bool isConstruction)
        {
            int id = EndGroup(model, HostElement.ElementType.ComplexString, levelId, isConstruction);
            _IsComplexConvert = false;
            return id;
        }

        /// <summary>
        /// Text of a block: drawn as an element of the model (a component of the block when it ends); its
        /// descriptor, null when nothing was drawn.
        /// </summary>
        protected virtual unsafe msElementDescr* ConvertBlockText(ITGModel model, string text, CPPoint3D position, double rotation,
                                                                  double width, double height, Color color)
        {
            int id = ConvertTextInternal(model, text, position, rotation, width, height, color, Guid.Empty);
            if (id <= 0)
                return null;
            if (s_blockTextDescr == IntPtr.Zero)
                s_blockTextDescr = Marshal.AllocHGlobal(sizeof(msElementDescr));
            msElementDescr* descr = (msElementDescr*)s_blockTextDescr;
            *descr = new msElementDescr();
            descr->h.dgnModelRef = model.GetModelRef();
            descr->h.elementRef = (IElementRef*)id;
            descr->el.Header.type = (int)HostElement.ElementType.Text;
            return descr;
        }

        private void SetOverrides(int levelId, int linestyleId, bool isConstruction)
        {
            SetLevelOverride(levelId);
            SetIsConstruction(isConstruction);
            SetLineStyleOverride(linestyleId);
            ClearTextStyleOverride();
            ClearLineWeightOverride();
        }

        /// <summary>
        /// Closes the innermost group: a header of the type over the elements drawn since it began (nested groups'
        /// components stay theirs); 0 when nothing was drawn.
        /// </summary>
        private unsafe int EndGroup(ITGModel model, HostElement.ElementType type, int levelId, bool isConstruction)
        {
            if (_openGroups.Count == 0)
                return 0;
            KeyValuePair<int, CPPoint3D> group = _openGroups.Pop();
            IList<HostElement> elements = model.GetModelReference().Elements;
            List<HostElement> components = new List<HostElement>();
            for (int i = group.Key; i < elements.Count; i++)
                if (!elements[i].IsComplexComponent)
                    components.Add(elements[i]);
            if (components.Count == 0)
                return 0;
            HostElement header = new HostElement(model.GetModelReference(), type);
            if (group.Value != null)
            {
                _dPoint3d origin = Utilities.ConvertToDPoint3d(group.Value, model.GetModelRef());
                header.Points.Add(new DPoint3d(origin.x, origin.y, origin.z));
            }
            foreach (HostElement component in components)
                component.IsComplexComponent = true;
            if (levelId > 0)
                header.LevelID = (Bentley.Internal.MicroStation.LevelID)levelId;
            header.IsConstruction = isConstruction;
            return (int)header.ElementId;
        }
    }
}
