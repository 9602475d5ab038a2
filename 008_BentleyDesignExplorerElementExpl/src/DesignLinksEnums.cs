/*
 * Enumerations for which link tree to pick from, whether leaves, branches or both may be picked,
 * which node kinds to show, and which dialog kind to use.
 */
namespace Bentley.DesignExplorer.ElementExplorer {
  public enum DesignLinksPickTree {
    Any = 0,
    ProjectIndex = 1,
    Bookmarks = 2,
  }

  public enum DesignLinksPickType {
    Leaf = 0,
    Branch = 1,
    Both = 2,
  }

  public enum DesignLinksShowNodeType {
    Folders = 0,
    Links = 1,
    Both = 2,
  }

  public enum DialogType {
    ProjectIndex = 0,
    Bookmarks = 1,
    AnnotationLinks = 2,
    SINGLE_EXP = 3,
  }
}
