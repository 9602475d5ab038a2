/*
 * Plain structs that each bundle the state one fill operation needs: a tree provider, a native
 * model reference pointer, and a list that collects child navigator nodes, plus a creator manager
 * and sort priority where present.
 */
using System.Collections.Generic;

internal unsafe struct FillModelContext {
  public Bentley.DesignExplorer.INavigatorTreeProvider provider;
  public Bentley.DesignExplorer.ElementExplorer.DgnNavigatorNodeCreatorManager creatorManager;
  public Bentley.Ustn.DgnModelRef* modelRef;
  public List<Bentley.DesignExplorer.NavigatorNode> childNodeArray;
  public uint sortPriority;
}

/// <summary>
/// Unlike the other fill contexts, this one carries no creator manager.
/// </summary>
internal unsafe struct FillNamedGroupContext {
  public Bentley.DesignExplorer.INavigatorTreeProvider provider;
  public Bentley.Ustn.DgnModelRef* modelRef;
  public List<Bentley.DesignExplorer.NavigatorNode> childNodeArray;
  public uint sortPriority;
}

internal unsafe struct FillSavedViewContext {
  public Bentley.DesignExplorer.INavigatorTreeProvider provider;
  public Bentley.DesignExplorer.ElementExplorer.DgnNavigatorNodeCreatorManager creatorManager;
  public Bentley.Ustn.DgnModelRef* modelRef;
  public List<Bentley.DesignExplorer.NavigatorNode> childNodeArray;
  public uint sortPriority;
}

/// <summary>
/// The shared cell and tag set contexts carry no sort priority.
/// </summary>
internal unsafe struct FillSharedCellContext {
  public Bentley.DesignExplorer.INavigatorTreeProvider provider;
  public Bentley.DesignExplorer.ElementExplorer.DgnNavigatorNodeCreatorManager creatorManager;
  public Bentley.Ustn.DgnModelRef* modelRef;
  public List<Bentley.DesignExplorer.NavigatorNode> childNodeArray;
}

internal unsafe struct FillTagSetContext {
  public Bentley.DesignExplorer.INavigatorTreeProvider provider;
  public Bentley.DesignExplorer.ElementExplorer.DgnNavigatorNodeCreatorManager creatorManager;
  public Bentley.Ustn.DgnModelRef* modelRef;
  public List<Bentley.DesignExplorer.NavigatorNode> childNodeArray;
}

/// <summary>
/// Unsafe callback shape that takes an element reference, an untyped argument pointer and scan
/// criteria, and returns an int.
/// </summary>
internal unsafe delegate int TagHeaderScanCallbackDelegateUnsafe(global::IElementRef* elementRefIn, void* argIn, scanCriteria* scanCriteriaIn);
