using Bentley.Geometry;
using Bentley.Civil.Graphics;

namespace Bentley.Civil.CadSystem 
{
    /// <summary>
    /// A delegate that is surpposed to return an <see cref="ISnapKeyPointSelectionResponse"/>
    /// </summary>
    public delegate ISnapKeyPointSelectionResponse SnapKeyPointFilterDelegate( SnapDescriptor snapDescriptor  );
}
