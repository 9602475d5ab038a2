/*
 * Declares the handler signatures for the engine's events: drawable and object-drawable loading,
 * object selection, triangle edge and vertex selection, blip hover and click, and snap selection.
 * TriangleVertexSelected takes the edge event-args type, and both blip delegates share
 * MouseOverBlipEvenArgs, so handlers of each pair receive the same data shape.
 */
using CPEngineControl.Interfaces;
using TortaTix.Point;
using CPEngineControl.Drawable;

namespace CPEngineControl.Events
{
    public delegate void LoadDrawables(object o, CPLoadDrawablesEventArgs e);

    public delegate void ObjectSelected(object o, ObjectSelectedEventArgs e);

    public delegate void TriangleEdgeSelected(object o, TriangleEdgeSelectedEventArgs e);

    public delegate void TriangleVertexSelected(object o, TriangleEdgeSelectedEventArgs e);

    public delegate void MouseOverBlip(object sender, MouseOverBlipEvenArgs e);

    public delegate void BlipClicked(object sender, MouseOverBlipEvenArgs e);

    public delegate void SnapSelection(object o, ObjectSelectedEventArgs e);

    /// <summary>
    /// Declara os parametros do evento de recarregar os desenhos (LoadDrawable)
    /// </summary>
    public delegate void LoadObjectDrawables(object o, CPLoadObjectDrawablesEventArgs e);
}
