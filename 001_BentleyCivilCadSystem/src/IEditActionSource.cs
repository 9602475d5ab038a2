using Bentley.Geometry;
using Bentley.Civil;
using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem
    {
    ///--------------------------------------------------------------------------------------
    ///<summary>
    /// Interface to define a source for querying an EditActionArray, primarily for right-click
    /// menu information.
    ///</summary>
    ///--------------------------------------------------------------------------------------
    public interface IEditActionSource
        {
        ///--------------------------------------------------------------------------------------
        ///<summary>
        /// Method to test a particular path and see if there is EditAction data that should be
        /// added or merged into the provided actionArray.
        ///</summary>
        ///<param name="worldPoint"> The point to apply the hit path test to </param>
        ///<param name="viewPort"> The viewport that contains the point and HitPath </param>
        ///<param name="path"> The hit path to test </param>
        ///<param name="actionArray"> The action array to add test information to </param>
        ///--------------------------------------------------------------------------------------
        void TestPath (DPoint3d worldPoint, IViewport viewPort, IHitPath path, IEditActionArray actionArray);
        }
    }
