/*
 * Display path bound to the viewport in which it was selected; IHitPath extends it with a hit
 * source and points.
 */
using Bentley.Civil.Objects;
using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
    {
    ///----------------------------------------------------------------------------------
    ///<summary>
    /// Selection path interface.
    ///</summary>
    ///----------------------------------------------------------------------------------
    public interface ISelectionPath : IDisplayPath
        {
        IViewport Viewport { get; }
        }
    }
