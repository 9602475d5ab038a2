/*
 * Small interfaces that navigator providers implement. Hint interfaces are boolean or style
 * switches that set which node kinds to show and whether to organize them under headers. Registry
 * holder interfaces each expose one registry. Node creator interfaces extend INavigatorNodeCreator
 * with a method that builds a node for an element or a file. Some show switches carry an ECPane
 * property attribute with a display label and sort priority, and the other members have none.
 */
namespace Bentley.DesignExplorer.ElementExplorer {
  public interface IAttachmentHints {
    [Bentley.Internal.MicroStation.ECPanePropertyAttribute(DisplayLabel = "ShowAttachments", SortPriority = 400)]
    bool ShowAttachments { get; set; }
    bool ShowNestedAttachments { get; set; }
    bool OrganizeAttachmentsByHeader { get; set; }
  }

  public interface IDgnCacheRegistryHolder {
    DgnCacheNodeRegistry RegistryDgnCache { get; }
  }

  public interface IDgnFileRegistryHolder {
    DgnFileRegistry RegistryDgnFile { get; }
  }

  public interface IDimStyleHints {
    [Bentley.Internal.MicroStation.ECPanePropertyAttribute(DisplayLabel = "ShowDimStyles", SortPriority = 1300)]
    bool ShowDimStyles { get; set; }
  }

  public interface IECQueryHints {
    bool ShowECInstances { get; set; }
  }

  public interface IElementHints {
    [Bentley.Internal.MicroStation.ECPanePropertyAttribute(DisplayLabel = "ShowElements", SortPriority = 100)]
    bool ShowElements { get; set; }
    bool OrganizeElementsByHeader { get; set; }
  }

  public unsafe interface IElementNavigatorNodeCreator : INavigatorNodeCreator {
    /// <summary>
    /// Status comes back through a raw pointer rather than an out parameter, so the interface is
    /// unsafe and callers pass the address of a NodeCreateStatus.
    /// </summary>
    NavigatorNode CreateNavigatorNodeForElement(NodeCreateStatus* createStatusOut, INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.Elements.Element elementIn);
  }

  public interface IElementOrganizeByHints {
    NavigatorOrganizeStyle ElementOrganizeStyle { get; set; }
    string ElementOrganizePropertyName { get; set; }
  }

  public interface IElementRefRegistryHolder {
    ElementRefRegistry RegistryElementRef { get; }
  }

  public interface IFileLevelHints {
    [Bentley.Internal.MicroStation.ECPanePropertyAttribute(DisplayLabel = "ShowFileLevels", SortPriority = 800)]
    bool ShowFileLevels { get; set; }
    bool OrganizeFileLevelsByHeader { get; set; }
    /// <summary>
    /// Used-only filtering is set separately for file levels here and for model levels in
    /// ILevelHints.
    /// </summary>
    bool ShowUsedFileLevelsOnly { get; set; }
  }

  public unsafe interface IFileNavigatorNodeCreator : INavigatorNodeCreator {
    NavigatorNode CreateNavigatorNodeForFile(NodeCreateStatus* createStatusOut, INavigatorTreeProvider providerIn, Bentley.Internal.MicroStation.DgnFileObject dgnFileObjectIn);
  }

  public interface ILevelHints {
    bool ShowLevels { get; set; }
    bool OrganizeLevelsByHeader { get; set; }
    bool ShowUsedModelLevelsOnly { get; set; }
  }

  public interface ILevelRegistryHolder {
    GenericRegistry<Bentley.Internal.MicroStation.Level> RegistryLevel { get; }
  }

  public interface IModelColorHints {
    bool ColorUnloadedModels { get; set; }
  }
}
