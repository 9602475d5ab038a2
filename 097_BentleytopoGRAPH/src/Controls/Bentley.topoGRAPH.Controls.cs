/*
 * Declares the tree-node tag enumeration and a set of delegate signatures. The delegates take
 * either a sender with an event-args object or one or two CPGraphDoc documents.
 */
namespace Bentley.topoGRAPH.Controls {
    /// <summary>
    /// Values run unbroken from 0 to 37. Most Title members sit just before their item member, for
    /// example TraversesTitle 4 then Traverse 5. ProjectTitle, SurveyingTitle and CoordinatesTitle
    /// have no item member, and GraphDocLink has no title. A new member needs a value above 37.
    /// </summary>
    public enum TreeViewTagType {
        ProjectTitle = 0,
        SurveyingTitle = 1,
        FieldbooksTitle = 2,
        Fieldbook = 3,
        TraversesTitle = 4,
        Traverse = 5,
        RadialShotsTitle = 6,
        RadialShots = 7,
        CoordinatesTitle = 8,
        TopographicTitle = 9,
        Topographic = 10,
        UTMTitle = 11,
        UTM = 12,
        CartesianTitle = 13,
        Cartesian = 14,
        GeodeticTitle = 15,
        Geodetic = 16,
        RoadsTitle = 17,
        Road = 18,
        StakeoutTitle = 19,
        Stakeout = 20,
        VerticalAlignmentTitle = 21,
        VerticalAlignment = 22,
        SectionsTitle = 23,
        Sections = 24,
        VolumesTitle = 25,
        Volumes = 26,
        PointsCloudTitle = 27,
        PointsCloud = 28,
        DrawingsTitle = 29,
        Drawing = 30,
        GraphDocLink = 31,
        EarthworksTitle = 32,
        Earthworks = 33,
        DTMTitle = 34,
        DTM = 35,
        LevelingTitle = 36,
        Leveling = 37,
    }
    /// <summary>
    /// The origin document comes first and graphDocDestino second; both are CPGraphDoc, so swapped
    /// arguments still compile.
    /// </summary>
    public delegate void CoordinateTransformationEventHandler(CPGraphic.Document.CPGraphDoc graphDocOrigin, CPGraphic.Document.CPGraphDoc graphDocDestino);
    public delegate void CreateDrawingEventHandler(CPGraphic.Document.CPGraphDoc sourceDoc, SysaNix.CPObject sourceData, CPGraphic.Document.CPGraphDoc destinationDoc, object param);
    /// <summary>
    /// This is the only delegate here that returns a value. When a multicast instance holds several
    /// handlers, invoking it yields only the last handler's string.
    /// </summary>
    public delegate string GetCurrentSectionsProfileHandler(CPGraphic.Document.CPGraphDoc graphDocDest);
    public delegate void LinkDrawingToRoadEventHandler(object sender, LinkDrawingToRoadEventArgs e);
    /// <summary>
    /// Load, NewItem, OpenItem and SaveDocument share this signature but are distinct delegate
    /// types. An instance of one cannot be assigned to another without wrapping.
    /// </summary>
    public delegate void LoadDocumentEventHandler(object sender, TreeViewProjectEventArgs e);
    public delegate void NewItemEventHandler(object sender, TreeViewProjectEventArgs e);
    public delegate void OpenItemEventHandler(object sender, TreeViewProjectEventArgs e);
    public delegate void RefreshCoordinatesGridHandler(CPGraphic.Document.CPGraphDoc graphDocDest);
    public delegate void RefreshStakesGridHandler(CPGraphic.Document.CPGraphDoc graphDocDest);
    public delegate void RefreshViewEventHandler(CPGraphic.Document.CPGraphDoc graphDoc, bool fit);
    public delegate void ReloadProfileTypesHandler(CPGraphic.Document.CPGraphDoc graphDocDest);
    public delegate void SaveDocumentEventHandler(object sender, TreeViewProjectEventArgs e);
    public delegate void UpdateSessionsTreeViewEventHandler(CPGraphic.Document.CPGraphDoc graphDocDest);
}
