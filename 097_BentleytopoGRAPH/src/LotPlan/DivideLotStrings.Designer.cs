namespace Bentley.topoGRAPH.LotPlan {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DivideLotStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DivideLotStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.LotPlan.DivideLotStrings", typeof(DivideLotStrings).Assembly);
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
        
        internal static string BaseCannotBeClosed {
            get {
                return ResourceManager.GetString("BaseCannotBeClosed", resourceCulture);
            }
        }
        
        internal static string DistanceLotALotB {
            get {
                return ResourceManager.GetString("DistanceLotALotB", resourceCulture);
            }
        }
        
        internal static string LotALotB {
            get {
                return ResourceManager.GetString("LotALotB", resourceCulture);
            }
        }
        
        internal static string MoveCursorInsideLot {
            get {
                return ResourceManager.GetString("MoveCursorInsideLot", resourceCulture);
            }
        }
        
        internal static string MoveCursorToDefineDivision {
            get {
                return ResourceManager.GetString("MoveCursorToDefineDivision", resourceCulture);
            }
        }
        
        internal static string NoLotCreated {
            get {
                return ResourceManager.GetString("NoLotCreated", resourceCulture);
            }
        }
        
        internal static string NoLotPlanCreated {
            get {
                return ResourceManager.GetString("NoLotPlanCreated", resourceCulture);
            }
        }
        
        internal static string NoLotPlanOrNoLotCreated {
            get {
                return ResourceManager.GetString("NoLotPlanOrNoLotCreated", resourceCulture);
            }
        }
        
        internal static string NotPossibleToDivide {
            get {
                return ResourceManager.GetString("NotPossibleToDivide", resourceCulture);
            }
        }
        
        internal static string ParallelMustBeLine {
            get {
                return ResourceManager.GetString("ParallelMustBeLine", resourceCulture);
            }
        }
        
        internal static string SelectBase {
            get {
                return ResourceManager.GetString("SelectBase", resourceCulture);
            }
        }
        
        internal static string SelectLineSmartLine {
            get {
                return ResourceManager.GetString("SelectLineSmartLine", resourceCulture);
            }
        }
        
        internal static string SelectLot {
            get {
                return ResourceManager.GetString("SelectLot", resourceCulture);
            }
        }
        
        internal static string SelectLotSide {
            get {
                return ResourceManager.GetString("SelectLotSide", resourceCulture);
            }
        }
        
        internal static string SelectParallelSide {
            get {
                return ResourceManager.GetString("SelectParallelSide", resourceCulture);
            }
        }
        
        internal static string SelectPerpendicularSide {
            get {
                return ResourceManager.GetString("SelectPerpendicularSide", resourceCulture);
            }
        }
        
        internal static string Select_a_point_of_selected_lot {
            get {
                return ResourceManager.GetString("Select_a_point_of_selected_lot", resourceCulture);
            }
        }
        
        internal static string SideMustLineSmartLine {
            get {
                return ResourceManager.GetString("SideMustLineSmartLine", resourceCulture);
            }
        }
    }
}
