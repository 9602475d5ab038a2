namespace Bentley.topoGRAPH.EngineViewer.Managers {
    /// <summary>
    ///   Uma classe de recurso fortemente tipado para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ManagersStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ManagersStrings() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.EngineViewer.Managers.ManagersStrings", typeof(ManagersStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipado.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AreYouSureDeletePI {
            get {
                return ResourceManager.GetString("AreYouSureDeletePI", resourceCulture);
            }
        }
        
        internal static string AreYouSureDeletePoints {
            get {
                return ResourceManager.GetString("AreYouSureDeletePoints", resourceCulture);
            }
        }
        
        internal static string Azimuth {
            get {
                return ResourceManager.GetString("Azimuth", resourceCulture);
            }
        }
        
        internal static string AzimuthUTM {
            get {
                return ResourceManager.GetString("AzimuthUTM", resourceCulture);
            }
        }
        
        internal static string CartographicDataSheetSavedAt {
            get {
                return ResourceManager.GetString("CartographicDataSheetSavedAt", resourceCulture);
            }
        }
        
        internal static string CartographiDataSheetText {
            get {
                return ResourceManager.GetString("CartographiDataSheetText", resourceCulture);
            }
        }
        
        internal static string ChooseParcelTablePoint {
            get {
                return ResourceManager.GetString("ChooseParcelTablePoint", resourceCulture);
            }
        }
        
        internal static string ClearCurrentSequence {
            get {
                return ResourceManager.GetString("ClearCurrentSequence", resourceCulture);
            }
        }
        
        internal static string CoordinatesUTM {
            get {
                return ResourceManager.GetString("CoordinatesUTM", resourceCulture);
            }
        }
        
        internal static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        internal static string DistanceUTM {
            get {
                return ResourceManager.GetString("DistanceUTM", resourceCulture);
            }
        }
        
        internal static string Easting {
            get {
                return ResourceManager.GetString("Easting", resourceCulture);
            }
        }
        
        internal static string Emeters {
            get {
                return ResourceManager.GetString("Emeters", resourceCulture);
            }
        }
        
        internal static string EndPoint {
            get {
                return ResourceManager.GetString("EndPoint", resourceCulture);
            }
        }
        
        internal static string FolderStructNotCreated {
            get {
                return ResourceManager.GetString("FolderStructNotCreated", resourceCulture);
            }
        }
        
        internal static string LinearUnit {
            get {
                return ResourceManager.GetString("LinearUnit", resourceCulture);
            }
        }
        
        internal static string MBSavedAt {
            get {
                return ResourceManager.GetString("MBSavedAt", resourceCulture);
            }
        }
        
        internal static string MonographSavedAt {
            get {
                return ResourceManager.GetString("MonographSavedAt", resourceCulture);
            }
        }
        
        internal static string MSFileFilter_Blocks {
            get {
                return ResourceManager.GetString("MSFileFilter_Blocks", resourceCulture);
            }
        }
        
        internal static string Nmeters {
            get {
                return ResourceManager.GetString("Nmeters", resourceCulture);
            }
        }
        
        internal static string Northing {
            get {
                return ResourceManager.GetString("Northing", resourceCulture);
            }
        }
        
        internal static string NotClosed {
            get {
                return ResourceManager.GetString("NotClosed", resourceCulture);
            }
        }
        
        internal static string NotSequencial {
            get {
                return ResourceManager.GetString("NotSequencial", resourceCulture);
            }
        }
        
        internal static string OnlyPointsSelected {
            get {
                return ResourceManager.GetString("OnlyPointsSelected", resourceCulture);
            }
        }
        
        internal static string Sides {
            get {
                return ResourceManager.GetString("Sides", resourceCulture);
            }
        }
        
        internal static string StartPoint {
            get {
                return ResourceManager.GetString("StartPoint", resourceCulture);
            }
        }
        
        internal static string String1 {
            get {
                return ResourceManager.GetString("String1", resourceCulture);
            }
        }
        
        internal static string String10 {
            get {
                return ResourceManager.GetString("String10", resourceCulture);
            }
        }
        
        internal static string String11 {
            get {
                return ResourceManager.GetString("String11", resourceCulture);
            }
        }
        
        internal static string String12 {
            get {
                return ResourceManager.GetString("String12", resourceCulture);
            }
        }
        
        internal static string String13 {
            get {
                return ResourceManager.GetString("String13", resourceCulture);
            }
        }
        
        internal static string String14 {
            get {
                return ResourceManager.GetString("String14", resourceCulture);
            }
        }
        
        internal static string String15 {
            get {
                return ResourceManager.GetString("String15", resourceCulture);
            }
        }
        
        internal static string String16 {
            get {
                return ResourceManager.GetString("String16", resourceCulture);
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
        
        internal static string TableTitle {
            get {
                return ResourceManager.GetString("TableTitle", resourceCulture);
            }
        }
        
        internal static string Vertices {
            get {
                return ResourceManager.GetString("Vertices", resourceCulture);
            }
        }
        
        internal static string WantEraseParcel {
            get {
                return ResourceManager.GetString("WantEraseParcel", resourceCulture);
            }
        }

        internal static string AzimuthGeodetic {
            get {
                return ResourceManager.GetString("AzimuthGeodetic", resourceCulture);
            }
        }

        internal static string Click_inside_a_closed_area {
            get {
                return ResourceManager.GetString("Click_inside_a_closed_area", resourceCulture);
            }
        }

        internal static string CoordinatesLocal {
            get {
                return ResourceManager.GetString("CoordinatesLocal", resourceCulture);
            }
        }

        internal static string DistanceLocal {
            get {
                return ResourceManager.GetString("DistanceLocal", resourceCulture);
            }
        }

        internal static string ErrorFolderCreation {
            get {
                return ResourceManager.GetString("ErrorFolderCreation", resourceCulture);
            }
        }

        internal static string FlatOdsSavedAt {
            get {
                return ResourceManager.GetString("FlatOdsSavedAt", resourceCulture);
            }
        }

        internal static string LotNameNotInformed {
            get {
                return ResourceManager.GetString("LotNameNotInformed", resourceCulture);
            }
        }

        internal static string LotNumberNotInformed {
            get {
                return ResourceManager.GetString("LotNumberNotInformed", resourceCulture);
            }
        }

        internal static string Please_select_one_Drawing {
            get {
                return ResourceManager.GetString("Please_select_one_Drawing", resourceCulture);
            }
        }

        internal static string SelectADrawing {
            get {
                return ResourceManager.GetString("SelectADrawing", resourceCulture);
            }
        }

        internal static string SelectOrientationFrameLocation {
            get {
                return ResourceManager.GetString("SelectOrientationFrameLocation", resourceCulture);
            }
        }

        internal static string SelectSheetLocation {
            get {
                return ResourceManager.GetString("SelectSheetLocation", resourceCulture);
            }
        }

        internal static string SelectTableLocation {
            get {
                return ResourceManager.GetString("SelectTableLocation", resourceCulture);
            }
        }

        internal static string Select_Parcel {
            get {
                return ResourceManager.GetString("Select_Parcel", resourceCulture);
            }
        }

        internal static string SideNotInformed {
            get {
                return ResourceManager.GetString("SideNotInformed", resourceCulture);
            }
        }

        internal static string TemplateFileNotFound {
            get {
                return ResourceManager.GetString("TemplateFileNotFound", resourceCulture);
            }
        }

        internal static string VertexWithoutPoint {
            get {
                return ResourceManager.GetString("VertexWithoutPoint", resourceCulture);
            }
        }
    }
}
