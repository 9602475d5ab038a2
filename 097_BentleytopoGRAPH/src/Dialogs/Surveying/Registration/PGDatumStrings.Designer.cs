namespace Bentley.topoGRAPH.Dialogs.Surveying.Registration {
    /// <summary>
    ///   Uma classe de recurso fortemente tipada para pesquisar cadeias de caracteres localizadas etc.
    /// </summary>
    // Esta classe foi gerada automaticamente pela classe StronglyTypedResourceBuilder
    // através de uma ferramenta como ResGen ou Visual Studio.
    // Para incluir ou remover um membro, edite o arquivo .ResX e execute ResGen novamente
    // com a opção /str ou recrie seu projeto VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class PGDatumStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal PGDatumStrings() {
        }
        
        /// <summary>
        ///   Retorna a instância de ResourceManager armazenada em cache utilizada por essa classe.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Surveying.Registration.PGDatumStrings", typeof(PGDatumStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Substitui a propriedade CurrentUICulture do thread atual para todas as
        ///   pesquisas de cadeia de caracteres de recursos em que essa classe de recurso fortemente tipada é utilizada.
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
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a &quot;The datum name already exists. The datum name will not be changed.&quot;.
        /// </summary>
        internal static string DatumNameInvalid {
            get {
                return ResourceManager.GetString("DatumNameInvalid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a dX.
        /// </summary>
        internal static string DeltaX {
            get {
                return ResourceManager.GetString("DeltaX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a dY.
        /// </summary>
        internal static string DeltaY {
            get {
                return ResourceManager.GetString("DeltaY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a dZ.
        /// </summary>
        internal static string DeltaZ {
            get {
                return ResourceManager.GetString("DeltaZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Description.
        /// </summary>
        internal static string Description {
            get {
                return ResourceManager.GetString("Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ellipsoid Data.
        /// </summary>
        internal static string EllipsoidData {
            get {
                return ResourceManager.GetString("EllipsoidData", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Ellipsoid Data.
        /// </summary>
        internal static string EllipsoidDataProperties {
            get {
                return ResourceManager.GetString("EllipsoidDataProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Flatness.
        /// </summary>
        internal static string Flatness {
            get {
                return ResourceManager.GetString("Flatness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Identification.
        /// </summary>
        internal static string Identification {
            get {
                return ResourceManager.GetString("Identification", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Identification Properties.
        /// </summary>
        internal static string IdentificationProperties {
            get {
                return ResourceManager.GetString("IdentificationProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Name.
        /// </summary>
        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Properties.
        /// </summary>
        internal static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Semi-Major Axis.
        /// </summary>
        internal static string SemiMajorAxis {
            get {
                return ResourceManager.GetString("SemiMajorAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a X-axis translation parameter.
        /// </summary>
        internal static string SetDeltaX {
            get {
                return ResourceManager.GetString("SetDeltaX", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Y-axis translation parameter.
        /// </summary>
        internal static string SetDeltaY {
            get {
                return ResourceManager.GetString("SetDeltaY", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Z-axis translation parameter.
        /// </summary>
        internal static string SetDeltaZ {
            get {
                return ResourceManager.GetString("SetDeltaZ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Description.
        /// </summary>
        internal static string SetDescription {
            get {
                return ResourceManager.GetString("SetDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Set Flatness.
        /// </summary>
        internal static string SetFlatness {
            get {
                return ResourceManager.GetString("SetFlatness", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Name.
        /// </summary>
        internal static string SetName {
            get {
                return ResourceManager.GetString("SetName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Set the length of the semi-major axis of the reference ellipsoid.
        /// </summary>
        internal static string SetSemiMajorAxis {
            get {
                return ResourceManager.GetString("SetSemiMajorAxis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Pesquisa uma cadeia de caracteres localizada semelhante a Datum Transformation Parameters.
        /// </summary>
        internal static string TransformationParameters {
            get {
                return ResourceManager.GetString("TransformationParameters", resourceCulture);
            }
        }
    }
}
