using System.Drawing;

using Bentley.Civil.BCSystem;
using Bentley.Geometry;

using Bentley.Civil;
using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
    {
    ///--------------------------------------------------------------------------------------
    ///<summary>
    /// Interface for receiving events notifying a hilite or snap has occurred that the client
    /// has registered hilite and snap code to respond to.
    ///</summary>
    ///--------------------------------------------------------------------------------------
    public interface IAccuSnapEvents
        {
        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Event fired on Hover
        ///</summary>
        ///<param name="pt"> Pixel position of the locate pointer </param>
        ///<param name="hitPath"> HitPath at the locate pointer </param>
        ///<param name="infoString"> Information text for the hit </param>
        ///--------------------------------------------------------------------------------------
        AsnapStatus OnHover (Point pt, IHitPath hitPath, string infoString);

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Event fired after AccuSnap processing is finished, allows client to choose to process
        /// or not process complex dynamics fences etc. 
        ///</summary>
        ///--------------------------------------------------------------------------------------
        void OnHoverFinished ();

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Event fired on Snapping, creates a snap descriptor and returns information on what snap
        /// information to apply and how to modify MicroStation.
        ///</summary>
        ///<param name="viewport"> Viewport where snap is located </param>
        ///<param name="hitPath"> HitPath where the snap point is located </param>
        ///--------------------------------------------------------------------------------------
        AsnapStatus OnSnap (IViewport viewport, IHitPath hitPath);

        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Event to indicate to the client that all snaps found in the hits have been
        /// collected and the snap is complete adn complex dynamics should start.
        ///</summary>
        ///<param name="viewport"> Viewport of the snap </param>
        ///--------------------------------------------------------------------------------------
        void OnSnapFinished( IViewport viewport );
        }
    }
