namespace Bentley.topoGRAPH.LotPlan {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LotPlanStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal LotPlanStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.LotPlan.LotPlanStrings", typeof(LotPlanStrings).Assembly);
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
        
        internal static string AreaHAUnit {
            get {
                return ResourceManager.GetString("AreaHAUnit", resourceCulture);
            }
        }
        
        internal static string AreaM2Unit {
            get {
                return ResourceManager.GetString("AreaM2Unit", resourceCulture);
            }
        }
        
        internal static string CurrentLevelChangedToTG {
            get {
                return ResourceManager.GetString("CurrentLevelChangedToTG", resourceCulture);
            }
        }
        
        internal static string DefaultBlockName {
            get {
                return ResourceManager.GetString("DefaultBlockName", resourceCulture);
            }
        }
        
        internal static string ElementNotInSequence {
            get {
                return ResourceManager.GetString("ElementNotInSequence", resourceCulture);
            }
        }
        
        internal static string ErrorDeletingTempFile {
            get {
                return ResourceManager.GetString("ErrorDeletingTempFile", resourceCulture);
            }
        }
        
        internal static string LinearMUnit {
            get {
                return ResourceManager.GetString("LinearMUnit", resourceCulture);
            }
        }
        
        internal static string MBPluralCreatedInFolder {
            get {
                return ResourceManager.GetString("MBPluralCreatedInFolder", resourceCulture);
            }
        }
        
        internal static string MBSingularCreatedInFolder {
            get {
                return ResourceManager.GetString("MBSingularCreatedInFolder", resourceCulture);
            }
        }
        
        internal static string ModelIsInvalid {
            get {
                return ResourceManager.GetString("ModelIsInvalid", resourceCulture);
            }
        }
        
        internal static string NoLotCreated {
            get {
                return ResourceManager.GetString("NoLotCreated", resourceCulture);
            }
        }
        
        internal static string NoLotPlan {
            get {
                return ResourceManager.GetString("NoLotPlan", resourceCulture);
            }
        }
        
        internal static string NoLotPlanCreated {
            get {
                return ResourceManager.GetString("NoLotPlanCreated", resourceCulture);
            }
        }
        
        internal static string NotValidElement {
            get {
                return ResourceManager.GetString("NotValidElement", resourceCulture);
            }
        }
        
        internal static string SelectDrawing {
            get {
                return ResourceManager.GetString("SelectDrawing", resourceCulture);
            }
        }
        
        internal static string SelectLotEdit {
            get {
                return ResourceManager.GetString("SelectLotEdit", resourceCulture);
            }
        }
        
        internal static string SheetStyleNotDefined {
            get {
                return ResourceManager.GetString("SheetStyleNotDefined", resourceCulture);
            }
        }
        
        internal static string TemplateFileNotFound {
            get {
                return ResourceManager.GetString("TemplateFileNotFound", resourceCulture);
            }
        }
        
        internal static string WantEraseLot {
            get {
                return ResourceManager.GetString("WantEraseLot", resourceCulture);
            }
        }
        
        internal static string WantEraseLotPlan {
            get {
                return ResourceManager.GetString("WantEraseLotPlan", resourceCulture);
            }
        }
        
        internal static string WantEraseLots {
            get {
                return ResourceManager.GetString("WantEraseLots", resourceCulture);
            }
        }
    }
}
