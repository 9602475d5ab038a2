namespace Bentley.topoGRAPH.COGO {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class COGOStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal COGOStrings() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.COGO.COGOStrings", typeof(COGOStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string CmdBind {
            get {
                return ResourceManager.GetString("CmdBind", resourceCulture);
            }
        }

        public static string CmdDistanceAzimuth {
            get {
                return ResourceManager.GetString("CmdDistanceAzimuth", resourceCulture);
            }
        }

        public static string CmdDivisionDistance {
            get {
                return ResourceManager.GetString("CmdDivisionDistance", resourceCulture);
            }
        }

        public static string CmdDivisionParts {
            get {
                return ResourceManager.GetString("CmdDivisionParts", resourceCulture);
            }
        }

        public static string CmdLocateAZ {
            get {
                return ResourceManager.GetString("CmdLocateAZ", resourceCulture);
            }
        }

        public static string CmdLocateBAH {
            get {
                return ResourceManager.GetString("CmdLocateBAH", resourceCulture);
            }
        }

        public static string CmdLocateDeltas {
            get {
                return ResourceManager.GetString("CmdLocateDeltas", resourceCulture);
            }
        }

        public static string CmdPerpendicular {
            get {
                return ResourceManager.GetString("CmdPerpendicular", resourceCulture);
            }
        }

        public static string CmdSelectAnotherArc {
            get {
                return ResourceManager.GetString("CmdSelectAnotherArc", resourceCulture);
            }
        }

        public static string CmdSelectOneArc {
            get {
                return ResourceManager.GetString("CmdSelectOneArc", resourceCulture);
            }
        }

        public static string CmdSelectOneElement {
            get {
                return ResourceManager.GetString("CmdSelectOneElement", resourceCulture);
            }
        }

        public static string CmdSelectOneLine {
            get {
                return ResourceManager.GetString("CmdSelectOneLine", resourceCulture);
            }
        }

        public static string CmdSelectOnePoint {
            get {
                return ResourceManager.GetString("CmdSelectOnePoint", resourceCulture);
            }
        }

        public static string CmdSelectPointPosition {
            get {
                return ResourceManager.GetString("CmdSelectPointPosition", resourceCulture);
            }
        }

        public static string CmdTangency {
            get {
                return ResourceManager.GetString("CmdTangency", resourceCulture);
            }
        }

        public static string EndPointInvalid {
            get {
                return ResourceManager.GetString("EndPointInvalid", resourceCulture);
            }
        }

        public static string ErrorDrawing {
            get {
                return ResourceManager.GetString("ErrorDrawing", resourceCulture);
            }
        }

        public static string Please_select_one_Drawing {
            get {
                return ResourceManager.GetString("Please_select_one_Drawing", resourceCulture);
            }
        }

        public static string SelectDesiredSpirals {
            get {
                return ResourceManager.GetString("SelectDesiredSpirals", resourceCulture);
            }
        }

        public static string SelectElement {
            get {
                return ResourceManager.GetString("SelectElement", resourceCulture);
            }
        }

        public static string SelectEndPoint {
            get {
                return ResourceManager.GetString("SelectEndPoint", resourceCulture);
            }
        }

        public static string SelectFirstLine {
            get {
                return ResourceManager.GetString("SelectFirstLine", resourceCulture);
            }
        }

        public static string SelectSecondLine {
            get {
                return ResourceManager.GetString("SelectSecondLine", resourceCulture);
            }
        }

        public static string SelectStartPoint {
            get {
                return ResourceManager.GetString("SelectStartPoint", resourceCulture);
            }
        }

        public static string StartPointInvalid {
            get {
                return ResourceManager.GetString("StartPointInvalid", resourceCulture);
            }
        }

        public static string StrIdTS {
            get {
                return ResourceManager.GetString("StrIdTS", resourceCulture);
            }
        }

        public static string String21 {
            get {
                return ResourceManager.GetString("String21", resourceCulture);
            }
        }

        public static string String22 {
            get {
                return ResourceManager.GetString("String22", resourceCulture);
            }
        }

        public static string String23 {
            get {
                return ResourceManager.GetString("String23", resourceCulture);
            }
        }

        public static string String24 {
            get {
                return ResourceManager.GetString("String24", resourceCulture);
            }
        }

        public static string String25 {
            get {
                return ResourceManager.GetString("String25", resourceCulture);
            }
        }

        public static string String26 {
            get {
                return ResourceManager.GetString("String26", resourceCulture);
            }
        }

        public static string strIdCS {
            get {
                return ResourceManager.GetString("strIdCS", resourceCulture);
            }
        }

        public static string strIdPC {
            get {
                return ResourceManager.GetString("strIdPC", resourceCulture);
            }
        }

        public static string strIdPCC {
            get {
                return ResourceManager.GetString("strIdPCC", resourceCulture);
            }
        }

        public static string strIdPT {
            get {
                return ResourceManager.GetString("strIdPT", resourceCulture);
            }
        }

        public static string strIdSC {
            get {
                return ResourceManager.GetString("strIdSC", resourceCulture);
            }
        }

        public static string strIdSS {
            get {
                return ResourceManager.GetString("strIdSS", resourceCulture);
            }
        }

        public static string strIdST {
            get {
                return ResourceManager.GetString("strIdST", resourceCulture);
            }
        }
    }
}
