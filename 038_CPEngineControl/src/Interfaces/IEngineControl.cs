using System.Collections.Generic;
using TortaTix.PointCloud;
using TortaTix.Point;
using System.Drawing;
using SysaNix;
using System.Windows.Forms;
using CPEngineControl.OpenGL;
using CPEngineControl.Events;
using CPEngineControl.Drawable;
using OpenTK;

namespace CPEngineControl.Interfaces
{
    /// <summary>
    /// The contract for a 3D viewer: drawing, camera, selection, rubber-band lists and snap
    /// markers.
    /// </summary>
    public interface IEngineControl
    {
        #region events

        event LoadDrawables LoadDrawables;
        event LoadObjectDrawables LoadObjectDrawables;
        event ObjectSelected ObjectSelected;
        event TriangleEdgeSelected TriangleEdgeSelected;
        event TriangleVertexSelected TriangleVertexSelected;
        event MouseOverBlip MouseOverBlip;

        #endregion

        #region properties

        Color BackgroundColor { get; set; }
        Color SelectionColor { get; set; }
        bool IsXYZ { get; set; }
        bool ShowAxes { get; set; }
        bool ShowArcBall { get; set; }
        Control OwnerPanel { get; set; }
        CPPoint3D CursorPosition { get; set; }
        int MouseX { get; set; }
        int MouseY { get; set; }
        CPPoint3D RegionSelectionPoint { get; set; }
        CPEngineType EngineType { get; }
        CPFence Fence { get; set; }
        CPPoint3D MaxPoint { get; set; }
        CPPoint3D MinPoint { get; set; }
        bool Rotating { get; }
        bool AllowRotate { get; set; }
        bool AllowProjectionChange { get; set; }
        bool Translating { get; }
        bool HandleMouseLeftClick { get; set; }
        bool HandleMouseRightClick { get; set; }
        CPObjectFilter Filter { get; set; }
        bool Active { get; set; }
        bool Shade { get; set; }
        /// <summary>
        /// Read-only here; change it with SetProjectionType.
        /// </summary>
        CPProjectionType ProjectionType { get; }
        CPPointOfView PointOfView { get; set; }
        int PixelSize { get; set; }
        bool ShowCursor { get; set; }
        bool SelectingEdges { get; set; }
        bool SelectingVertices { get; set; }
        double ScaleFactorX { get; set; }
        double ScaleFactorY { get; set; }
        bool Destroying { get; set; }
        /// <summary>
        /// Holds the rubber-band shapes being drawn; the methods below add to, move, rotate and
        /// clear it.
        /// </summary>
        List<CPRubberband> TemporaryList { get; set; }
        bool LimitBoxOn { get; set; }
        TortaTix.PointCloud.CPLimitBox LimitBox { get; }
        Color BlipColor { get; set; }
        int BlipSize { get; set; }

        #endregion

        #region methods

        void EnableRubberWindow();
        void DisableRubberWindow();
        void CalculateVectors();
        /// <summary>
        /// Adiciona um ponto na rubberband
        /// </summary>
        /// <param name="point"></param>
        void AddPointTemporaryList(CPPoint3D point);
        /// <summary>
        /// Adiciona um ponto na rubberband
        /// </summary>
        /// <param name="ptRef"></param>
        void AddTemporaryList(CPPoint3D ptRef, bool isPolyline, bool continuous);
        /// <summary>
        /// The angle is in radians.
        /// </summary>
        void RotateTemporaryList(double rotRadian);
        void MoveTemporaryList(CPPoint3D vectorDistance);
        void ClearTemporaryList();
        /// <summary>
        /// Obtem as coordenadas (x, y, z) de um ponto do mouse na tela
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        CPPoint3D Get2Dto3D(int x, int y);
        /// <summary>
        /// Ajusta a projeção para ocupar toda a área de visualização
        /// definida pelo painel. Utiliza os pontos maximo e minimo.
        /// Utiliza o ponto de origem para calcular a projeção
        /// </summary>
        void FitToScreen();
        /// <summary>
        /// Zooms to the screen rectangle between the two points.
        /// </summary>
        void ZoomWindow(Point ptOrigin, Point ptEnd);
        /// <summary>
        /// Calcula os pontos mínimos e máximos entre o ponto de translação informado
        /// e o obtidos na tela
        /// Este método está sendo executo no evento Resize do painel
        /// </summary>
        /// <param name="recalculateVectors">permite recalcular os vetores de origem, posição e up</param>
        void MaxMin(CPPoint3D ptTranslation, bool recalculateVectors = true);
        void ReloadObjects();
        void Render();
        /// <summary>
        /// Sets the camera from its origin, eye position and up vector, the view width and height,
        /// and the viewing distance.
        /// </summary>
        void SetCamera(CPPoint3D origin, CPPoint3D position, CPPoint3D upVector, double width, double height, double distance);
        void SetProjectionType(CPProjectionType type);
        OpenTK.Matrix4 GetModelMatrix();

        void InsertSymbol(string SymbolName, List<List<CPPoint3D>> VectorLineList, List<List<CPPoint3D>> VectorPolylineList);

        /// <summary>
        /// Adds a new object from its drawables. UpdateObject replaces the drawables of an existing
        /// one.
        /// </summary>
        void AddObject(CPDrawableCollection drawables);
        void UpdateObject(CPDrawableCollection drawables);
        void DeleteObject(IGraphicObject graphicObject);

        void ClearBlips();
        void AddBlip(CPBlip blip);
        void AddBlip(List<CPBlip> blips);
        /// <summary>
        /// Removes the markers that belong to one object; RemoveAllBlips removes every marker of
        /// one type.
        /// </summary>
        void RemoveBlips(IGraphicObject graphicObject);
        void RemoveAllBlips(CPBlipType type);
        #endregion

    }
}
