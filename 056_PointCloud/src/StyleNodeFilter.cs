/*
 * A navigator node filter whose test accepts every node; the two constructors differ only in
 * whether the negation flag reaches the base.
 */
using Bentley.PointCloud;

using Bentley.Collections;
using Bentley.ECObjects;
using Bentley.ECObjects.Schema;
using Bentley.ECObjects.UI;
using Bentley.ECObjects.Instance;

using Bentley.Geometry.Common;
using Bentley.DesignExplorer;

public class StyleNodeFilter : NodeFilter
  {
  public StyleNodeFilter(bool doNotNegateIn) 
    : base(doNotNegateIn)
    { }

  public StyleNodeFilter()
    {
    }

  protected override bool FilterNode(NavigatorNode nodeIn)
    {
    return true;
    }
  }
