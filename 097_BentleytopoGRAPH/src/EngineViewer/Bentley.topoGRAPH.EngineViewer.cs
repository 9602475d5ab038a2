/*
 * Declares the viewer's mouse, operation and status enumerations and the delegate signatures for
 * its events. Some delegates take a sender and an args object, some take only an args object, and
 * some take a single graph object, a collection, a point or nothing. Enumerations with None at 0
 * default to None; MouseButtonStatus does not.
 */
namespace Bentley.topoGRAPH.EngineViewer {
    /// <summary>
    /// None is 2, not 0, so an unset MouseButtonStatus reads as Down.
    /// </summary>
    public enum MouseButtonStatus {
        Down = 0,
        Up = 1,
        None = 2,
    }
    /// <summary>
    /// Values run unbroken from 0 to 65. Members 40 and 41 are spelled with a Coco prefix, so a
    /// prefix match on Cogo misses them. Look-alike pairs such as CogoSpArcSpContinuity (37) and
    /// CogoContinuitySpArcSp (51) are separate values, so a switch must name the exact member.
    /// </summary>
    public enum MouseOperation {
        None = 0,
        DynamicZoom = 1,
        DynamicPan = 2,
        Zoom = 3,
        CreateObject = 4,
        RotateObject = 5,
        SelectObject = 6,
        SelectRegion = 7,
        CopyObject = 8,
        MoveObject = 9,
        MoveVertex = 10,
        CreatePHI = 11,
        TraverseSequence = 12,
        HorizontalAlignmentStudy = 13,
        VerticalAlignmentStudy = 14,
        CogoParallel = 15,
        CogoPerpendicular = 16,
        CogoIntersection = 17,
        CogoNormal = 18,
        CogoTangent = 19,
        CogoArea = 20,
        CogoLocBAH = 21,
        CogoLocAzimuth = 22,
        CogoLocDeltas = 23,
        CogoDistance = 24,
        CogoLinearDimension = 25,
        CogoAngularDimension = 26,
        CogoExtent = 27,
        CogoTrim = 28,
        CogoBreak = 29,
        CogoBind = 30,
        CogoArcContinuityRadius = 31,
        CogoArcContinuityTangent = 32,
        CogoArcContinuityDevelopment = 33,
        CogoArcContinuityExternalDistance = 34,
        CogoArcContinuityPointInLine = 35,
        CogoArcContinuityPointInArc = 36,
        CogoSpArcSpContinuity = 37,
        CogoSpSpContinuity = 38,
        CogoSpContinuity = 39,
        CocoSPContinuityPtInStart = 40,
        CocoSPContinuityPtInEnd = 41,
        CogoOvalContinuity = 42,
        CogoSpArcArcSpContinuity = 43,
        CogoArcSpArcContinuity = 44,
        CogoCompoundArcContinuity = 45,
        CogoParabContinuityRadius = 46,
        CogoParabContinuityPtInLine = 47,
        CogoParabContinuityTangent = 48,
        CogoParabContinuityLength = 49,
        CogoParabContinuityExternalDistance = 50,
        CogoContinuitySpArcSp = 51,
        CogoContinuitySpSp = 52,
        CogoContinuitySp = 53,
        CogoContinuitySpPtStart = 54,
        CogoContinuitySpPtEnd = 55,
        CogoContinuityOval = 56,
        CogoContinuitySpArcArcSp = 57,
        CogoContinuityArcSpArc = 58,
        CogoContinuityReverse = 59,
        CogoContinuityContinuity = 60,
        CogoArcContinuityCompound = 61,
        CogoParabContinuityPtInParabola = 62,
        CogoRegression = 63,
        ParcelCreation = 64,
        ParcelDimensionTable = 65,
    }
    /// <summary>
    /// None is the zero default; the other statuses are Rotating, OperationCanceled and
    /// OperationAccomplished.
    /// </summary>
    public enum OperationStatus {
        None = 0,
        Rotating = 1,
        OperationCanceled = 2,
        OperationAccomplished = 3,
    }
    /// <summary>
    /// This delegate and several below carry no arguments, so their handlers learn nothing from
    /// their parameters.
    /// </summary>
    public delegate void BlockCreatedEventHandler();
    public delegate void CanCloseWindowEventHandler(object sender, CanCloseWindowEventArgs e);
    /// <summary>
    /// Unlike the sender-and-args delegates around it, this one, ShowPointsChanged and
    /// VolumeChanged pass only the args object. A handler therefore cannot tell from its parameters
    /// which object raised the event.
    /// </summary>
    public delegate void CarriagewaySideChangedEventHandler(CarriagewaySideChangedEventArgs e);
    public delegate void DocumentCreatedEventHandler(object sender, DocumentCreatedEventArgs e);
    public delegate void GetExistingDocEventHandler(object sender, GetExistingDocsEventArgs e);
    public delegate void HorizontalCurveCountChangedEventHandler(int curveCount);
    public delegate void HorizontalStudyCreatedEventHandler();
    public delegate void KeyDownPressedEventHandler();
    public delegate void KeyUpPressedEventHandler();
    public delegate void ObjectChangedEventHandler(CPGraphic.GraphObject.CPGraphObject obj);
    public delegate void ObjectCreatedEventHandler(CPGraphic.GraphObject.CPGraphObject obj);
    public delegate void ObjectCreationEndedEventHandler();
    public delegate void ObjectCreationStartedEventHandler();
    /// <summary>
    /// Moved, Removed, Rotated and Selected pass a whole CPGraphObjCollection, whereas Changed and
    /// Created above pass a single CPGraphObject.
    /// </summary>
    public delegate void ObjectMovedEventHandler(CPGraphic.GraphObject.CPGraphObjCollection objs);
    public delegate void ObjectRemovedEventHandler(CPGraphic.GraphObject.CPGraphObjCollection objs);
    public delegate void ObjectRotatedEventHandler(CPGraphic.GraphObject.CPGraphObjCollection objs);
    public delegate void ObjectSelectedEventHandler(CPGraphic.GraphObject.CPGraphObjCollection objs);
    public delegate void OpenItemWindowEventHandler(SysaNix.CPObject mainObject);
    public delegate void PHICreatedEventHandler(TortaTix.Point.CPPoint3D point);
    public delegate void PIHCreationEndedEventHandler();
    public delegate void Point3DRemovedEventHandler(TortaTix.Point.CPPoint3D point);
    public delegate void Point3DSelectedEventHandler(TortaTix.Point.CPPoint3D point);
    public delegate void ShowPointsChangedEventHandler(ShowPointsChangedEventArgs e);
    /// <summary>
    /// The List&lt;string&gt; is a reference. Every handler in a multicast invocation receives the
    /// same instance, so a change one handler makes is seen by the handlers after it.
    /// </summary>
    public delegate void TraverseSequenceEndedEventHandler(System.Collections.Generic.List<string> stationList);
    public delegate void VerticalStudyCreatedEventHandler(TortaTix.Roads.VerticalAlignment.CPVAlignment vAlignment);
    public delegate void VolumeChangedEventHandler(VolumeChangedEventArgs e);
}
