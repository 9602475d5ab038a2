using Bentley.Geometry;
using Bentley.Civil.Graphics;


namespace Bentley.Civil.CadSystem
{
      /// <summary>
        /// A delegate used for physically filtering locate
        /// </summary>
    public delegate ILocateFilterResponse LocateDelegate( IHitPath hitPath, 
                                                              DPoint3d? point, 
                                                              IViewport viewort );
                                                              
}
