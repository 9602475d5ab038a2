namespace Bentley.topoGRAPH.DTM {
    /// <summary>
    ///   Uma classe de recurso fortemente tipada para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para adicionar ou remover um associado, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str, ou recrie o projeto do VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class DTMStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal DTMStrings() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache usada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.DTM.DTMStrings", typeof(DTMStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentCulture do thread atual para todas as
        ///   pesquisas de recursos que usam essa classe de recurso fortemente tipada.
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
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Failed to calculate volume.
        /// </summary>
        internal static string CalculateVolumeError {
            get {
                return ResourceManager.GetString("CalculateVolumeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a cu. m.
        /// </summary>
        internal static string cu_meters {
            get {
                return ResourceManager.GetString("cu_meters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Cut volume.
        /// </summary>
        internal static string Cut_volume {
            get {
                return ResourceManager.GetString("Cut_volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Design model not found.
        /// </summary>
        internal static string DesignModelNotFound {
            get {
                return ResourceManager.GetString("DesignModelNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select the first DTM element or [Cancel].
        /// </summary>
        internal static string DTM_Merge_1 {
            get {
                return ResourceManager.GetString("DTM_Merge_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select the second DTM element or [Reset].
        /// </summary>
        internal static string DTM_Merge_2 {
            get {
                return ResourceManager.GetString("DTM_Merge_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Can&apos;t find the corresponding DTM reference.
        /// </summary>
        internal static string DTMReferenceNotFound {
            get {
                return ResourceManager.GetString("DTMReferenceNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Fill volume.
        /// </summary>
        internal static string Fill_volume {
            get {
                return ResourceManager.GetString("Fill_volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Failed to merge.
        /// </summary>
        internal static string MergeError {
            get {
                return ResourceManager.GetString("MergeError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a The point cloud contains {0} points, that is more than the limit of {1:N0} points..
        /// </summary>
        internal static string Point_limit_exceeded {
            get {
                return ResourceManager.GetString("Point_limit_exceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a The point cloud contains {0}  points, that is more than the limit of {1:N0} points..
        /// </summary>
        internal static string Point_limit_exceeded_s {
            get {
                return ResourceManager.GetString("Point_limit_exceeded_s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a DTM base element.
        /// </summary>
        internal static string Select_Base_DTM_Element {
            get {
                return ResourceManager.GetString("Select_Base_DTM_Element", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select feature or [Reset].
        /// </summary>
        internal static string Select_boundary {
            get {
                return ResourceManager.GetString("Select_boundary", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select DTM element.
        /// </summary>
        internal static string Select_DTM_Element {
            get {
                return ResourceManager.GetString("Select_DTM_Element", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select DTM feature..
        /// </summary>
        internal static string Select_feature {
            get {
                return ResourceManager.GetString("Select_feature", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select feature.
        /// </summary>
        internal static string Select_lines {
            get {
                return ResourceManager.GetString("Select_lines", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select DTM element.
        /// </summary>
        internal static string Select_shape {
            get {
                return ResourceManager.GetString("Select_shape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select the second DTM element.
        /// </summary>
        internal static string Select_the_second_DTM {
            get {
                return ResourceManager.GetString("Select_the_second_DTM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Select the point to calculate the elevation or [Reset].
        /// </summary>
        internal static string SelectPointCalculateElevation {
            get {
                return ResourceManager.GetString("SelectPointCalculateElevation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Volume.
        /// </summary>
        internal static string Volume {
            get {
                return ResourceManager.GetString("Volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Volume between [0] and [1].
        /// </summary>
        internal static string Volume_between_0_and_1 {
            get {
                return ResourceManager.GetString("Volume_between_0_and_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Volume between [0] and flat plane [1].
        /// </summary>
        internal static string Volume_between_0_and_plane_1 {
            get {
                return ResourceManager.GetString("Volume_between_0_and_plane_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Procura uma cadeia de caracteres localizada semelhante a Volume between [0] and flat planes [1] and [2].
        /// </summary>
        internal static string Volume_between_0_and_planes_1_and_2 {
            get {
                return ResourceManager.GetString("Volume_between_0_and_planes_1_and_2", resourceCulture);
            }
        }
    }
}
