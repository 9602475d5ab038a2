using System;
using System.Collections.Generic;
using Bentley.Geometry;

namespace Bentley.Civil.CadSystem.Interfaces
{
    /// <summary>
    /// IGraphicDrawer Interface
    /// Provides the CE with a way to resolve a Graphic object based on a given connection and featureKey
    /// </summary>
    public interface IGraphicDrawer
    {
        /// <summary>
        /// Returns object, so the caller must know the concrete handle type to use it.
        /// </summary>
        object GetGraphicHandle(); 
        /// <summary>
        /// Draws a single marker at position. Size is a plain double; whether it is in model or
        /// screen units is left to the implementation.
        /// </summary>
        void DrawMarker(DPoint3d position, double size);
        void DrawLineString(DPoint3d[] points);
        /// <summary>
        /// Takes the same point array as DrawShape. The filled and outline forms are separate
        /// calls.
        /// </summary>
        void DrawFilledShape(DPoint3d[] points);
        void DrawShape(DPoint3d[] points);
        void DrawText(DPoint3d origin, double angle, String text);
        /// <summary>
        /// Lays out several strings at one origin and angle, while DrawText takes a single string.
        /// </summary>
        void DrawTextNode(DPoint3d origin, double angle, List<String> text);
        /// <summary>
        /// DrawArrow
        /// 
        /// This method is used for graphically hinting the relative direction of another object.  
        /// If the size passed in is greater than zero, the arrow will be drawn at that size.
        /// When the size passed is zero the standard arrow will be used and the point on the arrow placed to touch the origin.
        /// The angle is the bearing away from the origin in which the back of the arrow should point. 
        /// </summary>
        /// <param name="origin">The bearing to draw the arrow from</param>
        /// <param name="size">The size in master units to display the arrow.</param>
        /// <param name="angle">The angle to direct the point away from the origin.  Position of the point relative to the origin is based off of this angle.</param>
        void DrawArrow(DPoint3d origin, double size, double angle);
        /// <summary>
        /// Gets the height of the current text
        /// </summary>     
        /// <returns>Current text's height is returned</returns>
        double GetTextHeight();
        /// <summary>
        /// Gets the width of the current text
        /// </summary>     
        /// <returns>Current text's width is returned</returns>
        double GetTextWidth();
        /// <summary>
        /// DrawArrow
        /// 
        /// This method is used for graphically hiting the direction of an object,
        /// between a given start and end point
        /// </summary>
        /// <param name="startPoint">The start bearing to start drawing the arrow from</param>
        /// <param name="endPoint">The end bearing to finish drawing the arrow</param>
        void DrawArrow(DPoint3d startPoint, DPoint3d endPoint);
    }
}
