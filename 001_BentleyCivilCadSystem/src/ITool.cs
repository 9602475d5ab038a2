/*
 * Declares tool callbacks: a parameterless event, a bool-returning button handler, and a
 * button-event dynamics handler.
 */
using Bentley.Civil.Graphics;
using Bentley.Geometry;

namespace Bentley.Civil.CadSystem
{
    #region Event Handlers

    public delegate void ToolEventHandler();

    public delegate bool ToolButtonEventHandler( IButtonEvent buttonEvent );

    public delegate void ToolComplexDynamicsHandler( IButtonEvent buttonEvent );

    #endregion Event Handlers
}
