namespace Bentley.topoGRAPH.EngineViewer {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GraphViewStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal GraphViewStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.EngineViewer.GraphViewStrings", typeof(GraphViewStrings).Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }

        internal static string Bottom {
            get {
                return ResourceManager.GetString("Bottom", resourceCulture);
            }
        }

        internal static string Free {
            get {
                return ResourceManager.GetString("Free", resourceCulture);
            }
        }

        internal static string Front {
            get {
                return ResourceManager.GetString("Front", resourceCulture);
            }
        }

        internal static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }

        internal static string LeftSide {
            get {
                return ResourceManager.GetString("LeftSide", resourceCulture);
            }
        }

        internal static string Orthogonal {
            get {
                return ResourceManager.GetString("Orthogonal", resourceCulture);
            }
        }

        internal static string Perspective {
            get {
                return ResourceManager.GetString("Perspective", resourceCulture);
            }
        }

        internal static string Right {
            get {
                return ResourceManager.GetString("Right", resourceCulture);
            }
        }

        internal static string RightSide {
            get {
                return ResourceManager.GetString("RightSide", resourceCulture);
            }
        }

        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }

        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }

        internal static string String2 {
            get {
                return ResourceManager.GetString("String2", resourceCulture);
            }
        }

        internal static string String3 {
            get {
                return ResourceManager.GetString("String3", resourceCulture);
            }
        }

        internal static string String4 {
            get {
                return ResourceManager.GetString("String4", resourceCulture);
            }
        }

        internal static string String5 {
            get {
                return ResourceManager.GetString("String5", resourceCulture);
            }
        }

        internal static string String6 {
            get {
                return ResourceManager.GetString("String6", resourceCulture);
            }
        }

        internal static string String7 {
            get {
                return ResourceManager.GetString("String7", resourceCulture);
            }
        }

        internal static string String8 {
            get {
                return ResourceManager.GetString("String8", resourceCulture);
            }
        }

        internal static string String9 {
            get {
                return ResourceManager.GetString("String9", resourceCulture);
            }
        }

        internal static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }

        internal static string ScaleHorizontal {
            get {
                return ResourceManager.GetString("ScaleHorizontal", resourceCulture);
            }
        }

        internal static string ScaleVertical {
            get {
                return ResourceManager.GetString("ScaleVertical", resourceCulture);
            }
        }
    }
}
