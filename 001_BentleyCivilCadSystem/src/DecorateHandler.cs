using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
    {
    ///--------------------------------------------------------------------------------------
    ///<summary>
    ///Handler that is called when a drawing decorator wants to present graphics in screen space using transient primitives. 
    ///</summary>
    ///<param name="viewport"> viewport to draw the transients to </param>
    ///--------------------------------------------------------------------------------------
    public delegate void DecorateHandler (IViewport viewport);
    }
