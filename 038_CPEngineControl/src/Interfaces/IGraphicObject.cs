/*
 * Describes what the engine reads from a drawn object: visibility and selection flags, a reload
 * flag, a move flag, bounding points paired with CalculateMaxMin, an owner link and an origin
 * point. GetValue returns further data selected by GraphicValueType, such as point-cloud
 * visibility, colour arrays, mesh visibility, triangle edges or texture alpha.
 */
using CPEngineControl.OpenGL;
using TortaTix.Point;

namespace CPEngineControl.Interfaces
{
    public enum GraphicValueType
    {
        PointCloudVisible,
        PointCloudColorArray,
        MeshVisible,
        TriangleEdges,
        TextureAlpha
    }

    public interface IGraphicObject
    {
        /// <summary>
        /// guid "as a string" for the CPGraphicObject
        /// </summary>
        string GuidStr { get; }
        bool Visible { get; }
        bool Selected { get; }
        bool IsSelectable { get; }
        bool SelectedAux { get; }
        bool NeedReload { get; set; }
        bool CanMove { get; }

        void CalculateMaxMin();

        CPPoint3D PtMax { get; }
        CPPoint3D PtMin { get; }
        IGraphicObject Owner { get; set; }
        CPPoint3D PtOrigin { get; set; }

        /// <summary>
        /// The result is typed as object, so a caller must cast it to whatever the requested
        /// GraphicValueType carries.
        /// </summary>
        object GetValue(GraphicValueType valueType);
    }
}
