namespace Bentley.topoGRAPH.Dialogs.Surveying.Registration
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class PGEquipmentStrings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal PGEquipmentStrings()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Bentley.topoGRAPH.Dialogs.Surveying.Registration.PGEquipmentStrings", typeof(PGEquipmentStrings).Assembly);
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

        internal static string Angles
        {
            get { return ResourceManager.GetString("Angles", resourceCulture); }
        }

        internal static string AngularProperties
        {
            get { return ResourceManager.GetString("AngularProperties", resourceCulture); }
        }

        internal static string Distance
        {
            get { return ResourceManager.GetString("Distance", resourceCulture); }
        }

        internal static string EquipmentNameInvalid
        {
            get { return ResourceManager.GetString("EquipmentNameInvalid", resourceCulture); }
        }

        internal static string EquipmentSerialNumberInvalid
        {
            get { return ResourceManager.GetString("EquipmentSerialNumberInvalid", resourceCulture); }
        }

        internal static string ErrorMm
        {
            get { return ResourceManager.GetString("ErrorMm", resourceCulture); }
        }

        internal static string Heightm
        {
            get { return ResourceManager.GetString("Heightm", resourceCulture); }
        }

        internal static string HorizontalSecGon
        {
            get { return ResourceManager.GetString("HorizontalSecGon", resourceCulture); }
        }

        internal static string Identification
        {
            get { return ResourceManager.GetString("Identification", resourceCulture); }
        }

        internal static string IdentificationProperties
        {
            get { return ResourceManager.GetString("IdentificationProperties", resourceCulture); }
        }

        internal static string Name
        {
            get { return ResourceManager.GetString("Name", resourceCulture); }
        }

        internal static string Ppm
        {
            get { return ResourceManager.GetString("Ppm", resourceCulture); }
        }

        internal static string SerialNumber
        {
            get { return ResourceManager.GetString("SerialNumber", resourceCulture); }
        }

        internal static string Set_equipment_description
        {
            get { return ResourceManager.GetString("Set_equipment_description", resourceCulture); }
        }

        internal static string SetAngularReading
        {
            get { return ResourceManager.GetString("SetAngularReading", resourceCulture); }
        }

        internal static string SetDistanceError
        {
            get { return ResourceManager.GetString("SetDistanceError", resourceCulture); }
        }

        internal static string SetEquipmentName
        {
            get { return ResourceManager.GetString("SetEquipmentName", resourceCulture); }
        }

        internal static string SetEquipmentSerialNumber
        {
            get { return ResourceManager.GetString("SetEquipmentSerialNumber", resourceCulture); }
        }

        internal static string SetEquipmentType
        {
            get { return ResourceManager.GetString("SetEquipmentType", resourceCulture); }
        }

        internal static string SetHeight
        {
            get { return ResourceManager.GetString("SetHeight", resourceCulture); }
        }

        internal static string SetHorizontalAngle
        {
            get { return ResourceManager.GetString("SetHorizontalAngle", resourceCulture); }
        }

        internal static string SetPpmError
        {
            get { return ResourceManager.GetString("SetPpmError", resourceCulture); }
        }

        internal static string SetVerticalAngle
        {
            get { return ResourceManager.GetString("SetVerticalAngle", resourceCulture); }
        }

        internal static string SetVerticalOrigin
        {
            get { return ResourceManager.GetString("SetVerticalOrigin", resourceCulture); }
        }

        internal static string StandardDeviation
        {
            get { return ResourceManager.GetString("StandardDeviation", resourceCulture); }
        }

        internal static string TelescopeHeight
        {
            get { return ResourceManager.GetString("TelescopeHeight", resourceCulture); }
        }

        internal static string Type
        {
            get { return ResourceManager.GetString("Type", resourceCulture); }
        }

        internal static string Unit
        {
            get { return ResourceManager.GetString("Unit", resourceCulture); }
        }

        internal static string VerticalAngleOrigin
        {
            get { return ResourceManager.GetString("VerticalAngleOrigin", resourceCulture); }
        }

        internal static string VerticalSecGon
        {
            get { return ResourceManager.GetString("VerticalSecGon", resourceCulture); }
        }
    }
}
