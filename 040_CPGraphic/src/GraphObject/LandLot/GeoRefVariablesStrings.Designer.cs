namespace CPGraphic.GraphObject.LandLot
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class GeoRefVariablesStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        internal GeoRefVariablesStrings()
        {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CPGraphic.GraphObject.LandLot.GeoRefVariablesStrings", typeof(GeoRefVariablesStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string CertifierCodeNotInformed
        {
            get
            {
                return ResourceManager.GetString("CertifierCodeNotInformed", resourceCulture);
            }
        }

        internal static string CertifierNotInformed
        {
            get
            {
                return ResourceManager.GetString("CertifierNotInformed", resourceCulture);
            }
        }

        internal static string CNSNotInformed
        {
            get
            {
                return ResourceManager.GetString("CNSNotInformed", resourceCulture);
            }
        }

        internal static string GeoRefCMNotInformed
        {
            get
            {
                return ResourceManager.GetString("GeoRefCMNotInformed", resourceCulture);
            }
        }

        internal static string GeoRefDatumNotInformed
        {
            get
            {
                return ResourceManager.GetString("GeoRefDatumNotInformed", resourceCulture);
            }
        }

        internal static string GeoRefEditFolderNotInformed
        {
            get
            {
                return ResourceManager.GetString("GeoRefEditFolderNotInformed", resourceCulture);
            }
        }

        internal static string GeoRefEWHemisphereNotInformed
        {
            get
            {
                return ResourceManager.GetString("GeoRefEWHemisphereNotInformed", resourceCulture);
            }
        }

        internal static string GeoRefReferencePointNotInformed
        {
            get
            {
                return ResourceManager.GetString("GeoRefReferencePointNotInformed", resourceCulture);
            }
        }

        internal static string GeoRefSNHemisphereNotInformed
        {
            get
            {
                return ResourceManager.GetString("GeoRefSNHemisphereNotInformed", resourceCulture);
            }
        }

        internal static string LocationNotInformed
        {
            get
            {
                return ResourceManager.GetString("LocationNotInformed", resourceCulture);
            }
        }

        internal static string MunicipalityNotInformed
        {
            get
            {
                return ResourceManager.GetString("MunicipalityNotInformed", resourceCulture);
            }
        }

        internal static string NeighborCodeNotInformed
        {
            get
            {
                return ResourceManager.GetString("NeighborCodeNotInformed", resourceCulture);
            }
        }

        internal static string NeighborOwnerNotInformed
        {
            get
            {
                return ResourceManager.GetString("NeighborOwnerNotInformed", resourceCulture);
            }
        }

        internal static string NeighborRegistryNotInformed
        {
            get
            {
                return ResourceManager.GetString("NeighborRegistryNotInformed", resourceCulture);
            }
        }

        internal static string OwnerCPFCNPJNotInformed
        {
            get
            {
                return ResourceManager.GetString("OwnerCPFCNPJNotInformed", resourceCulture);
            }
        }

        internal static string OwnerNotInformed
        {
            get
            {
                return ResourceManager.GetString("OwnerNotInformed", resourceCulture);
            }
        }

        internal static string ParcelIDNotInformed
        {
            get
            {
                return ResourceManager.GetString("ParcelIDNotInformed", resourceCulture);
            }
        }

        internal static string RegistryNumberNotInformed
        {
            get
            {
                return ResourceManager.GetString("RegistryNumberNotInformed", resourceCulture);
            }
        }

        internal static string SNCRNotInformed
        {
            get
            {
                return ResourceManager.GetString("SNCRNotInformed", resourceCulture);
            }
        }

        internal static string StateNotInformed
        {
            get
            {
                return ResourceManager.GetString("StateNotInformed", resourceCulture);
            }
        }

        internal static string TechnicianARTNotInformed
        {
            get
            {
                return ResourceManager.GetString("TechnicianARTNotInformed", resourceCulture);
            }
        }

        internal static string TechnicianCREANotInformed
        {
            get
            {
                return ResourceManager.GetString("TechnicianCREANotInformed", resourceCulture);
            }
        }

        internal static string TechnicianNotInformed
        {
            get
            {
                return ResourceManager.GetString("TechnicianNotInformed", resourceCulture);
            }
        }

        internal static string TecnicianProfessionNotInformed
        {
            get
            {
                return ResourceManager.GetString("TecnicianProfessionNotInformed", resourceCulture);
            }
        }

        internal static string varAreaHa
        {
            get
            {
                return ResourceManager.GetString("varAreaHa", resourceCulture);
            }
        }

        internal static string varAreaM2
        {
            get
            {
                return ResourceManager.GetString("varAreaM2", resourceCulture);
            }
        }

        internal static string varArt
        {
            get
            {
                return ResourceManager.GetString("varArt", resourceCulture);
            }
        }

        internal static string varAzimuth
        {
            get
            {
                return ResourceManager.GetString("varAzimuth", resourceCulture);
            }
        }

        internal static string varCentralMeridian
        {
            get
            {
                return ResourceManager.GetString("varCentralMeridian", resourceCulture);
            }
        }

        internal static string varCertifierCode
        {
            get
            {
                return ResourceManager.GetString("varCertifierCode", resourceCulture);
            }
        }

        internal static string varCircumscription
        {
            get
            {
                return ResourceManager.GetString("varCircumscription", resourceCulture);
            }
        }

        internal static string varCPFCNPJ
        {
            get
            {
                return ResourceManager.GetString("varCPFCNPJ", resourceCulture);
            }
        }

        internal static string varCrea
        {
            get
            {
                return ResourceManager.GetString("varCrea", resourceCulture);
            }
        }

        internal static string varDatum
        {
            get
            {
                return ResourceManager.GetString("varDatum", resourceCulture);
            }
        }

        internal static string varDistance
        {
            get
            {
                return ResourceManager.GetString("varDistance", resourceCulture);
            }
        }

        internal static string varDistrict
        {
            get
            {
                return ResourceManager.GetString("varDistrict", resourceCulture);
            }
        }

        internal static string varEasting
        {
            get
            {
                return ResourceManager.GetString("varEasting", resourceCulture);
            }
        }

        internal static string varIniEast
        {
            get
            {
                return ResourceManager.GetString("varIniEast", resourceCulture);
            }
        }

        internal static string varIniNeighbor
        {
            get
            {
                return ResourceManager.GetString("varIniNeighbor", resourceCulture);
            }
        }

        internal static string varIniNorth
        {
            get
            {
                return ResourceManager.GetString("varIniNorth", resourceCulture);
            }
        }

        internal static string varIniSNCR
        {
            get
            {
                return ResourceManager.GetString("varIniSNCR", resourceCulture);
            }
        }

        internal static string varInitialVertex
        {
            get
            {
                return ResourceManager.GetString("varInitialVertex", resourceCulture);
            }
        }

        internal static string varIniVertex
        {
            get
            {
                return ResourceManager.GetString("varIniVertex", resourceCulture);
            }
        }

        internal static string varK
        {
            get
            {
                return ResourceManager.GetString("varK", resourceCulture);
            }
        }

        internal static string varLatitude
        {
            get
            {
                return ResourceManager.GetString("varLatitude", resourceCulture);
            }
        }

        internal static string varLongDate
        {
            get
            {
                return ResourceManager.GetString("varLongDate", resourceCulture);
            }
        }

        internal static string varLongitude
        {
            get
            {
                return ResourceManager.GetString("varLongitude", resourceCulture);
            }
        }

        internal static string varMunicipality
        {
            get
            {
                return ResourceManager.GetString("varMunicipality", resourceCulture);
            }
        }

        internal static string varMunicipalityFU
        {
            get
            {
                return ResourceManager.GetString("varMunicipalityFU", resourceCulture);
            }
        }

        internal static string varNeighbor
        {
            get
            {
                return ResourceManager.GetString("varNeighbor", resourceCulture);
            }
        }

        internal static string varNeighborCode
        {
            get
            {
                return ResourceManager.GetString("varNeighborCode", resourceCulture);
            }
        }

        internal static string varNorthing
        {
            get
            {
                return ResourceManager.GetString("varNorthing", resourceCulture);
            }
        }

        internal static string varOwner
        {
            get
            {
                return ResourceManager.GetString("varOwner", resourceCulture);
            }
        }

        internal static string varParcelName
        {
            get
            {
                return ResourceManager.GetString("varParcelName", resourceCulture);
            }
        }

        internal static string varPerimeter
        {
            get
            {
                return ResourceManager.GetString("varPerimeter", resourceCulture);
            }
        }

        internal static string varProfession
        {
            get
            {
                return ResourceManager.GetString("varProfession", resourceCulture);
            }
        }

        internal static string varRegisteringNumber
        {
            get
            {
                return ResourceManager.GetString("varRegisteringNumber", resourceCulture);
            }
        }

        internal static string varSideType
        {
            get
            {
                return ResourceManager.GetString("varSideType", resourceCulture);
            }
        }

        internal static string varSNCRCode
        {
            get
            {
                return ResourceManager.GetString("varSNCRCode", resourceCulture);
            }
        }

        internal static string varState
        {
            get
            {
                return ResourceManager.GetString("varState", resourceCulture);
            }
        }

        internal static string varTecnicalResponsible
        {
            get
            {
                return ResourceManager.GetString("varTecnicalResponsible", resourceCulture);
            }
        }

        internal static string varType
        {
            get
            {
                return ResourceManager.GetString("varType", resourceCulture);
            }
        }

        internal static string varVertex
        {
            get
            {
                return ResourceManager.GetString("varVertex", resourceCulture);
            }
        }
    }
}
