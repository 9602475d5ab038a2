/*
 * Stores settings for geo-referenced output: a descriptive model and file name, decimal precisions
 * for coordinates, angles, convergence, scale factor, areas, distances and elevation, an angular
 * unit, an azimuth precision kind, and names of text styles, element templates and scale styles.
 * The constructor either fills hard-coded defaults or takes every value from another instance.
 * SerializeOut always writes the newer layout: it marks the object as version 100 and then writes
 * a format byte of 2 followed by all fields. SerializeIn uses Version to decide whether that byte
 * is present. ParentSettings is a typed view of Parent.
 */
using System;
using System.IO;
using SysaNix;
using CPGraphic.Font;
using TortaTix.General;

namespace CPGraphic.Document.Settings {
    /// <summary>
    /// Created with version 1 through the base constructor; SerializeOut raises Version to 100
    /// before writing.
    /// </summary>
    public class CPGeoReferenceSettings : CPObject {
        #region Properties
        /// <summary>
        /// The getter casts Parent and the setter writes Parent, so both always refer to the same
        /// object.
        /// </summary>
        public CPSettings ParentSettings {
            get { return (CPSettings)Parent; }
            set { this.Parent = value; }
        }
        public MetesAndBoundsModelType DescriptiveModel { get; set; }
        public string DescryptiveFile { get; set; }
        public int GeoRefUTMCoordPrecision { get; set; }
        public int GeoRefGeodeticCoordPrecision { get; set; }
        public int GeoRefAngleAziPrecision { get; set; }
        public int GeoRefMeridianConvergencePrecision { get; set; }
        public int GeoRefScaleFactorPrecision { get; set; }
        public int GeoRefAreaM2Precision { get; set; }
        public int GeoRefAreaHaPrecision { get; set; }
        public int GeoRefLinearPrecision { get; set; }
        public int GeoRefElevationPrecision { get; set; }
        public AziPrecisionType GeoRefAziPrecisionType { get; set; }
        public AngularUnit AngUnit { get; set; }
        public string NeighborTextStyleName { get; set; }
        public string InfoFrameTextStyleName { get; set; }
        public string AzimuthDistanceTextStyleName { get; set; }
        public string OrientationTextStyleName { get; set; }
        public string CartographicInfoElementTemplateName { get; set; }
        public string OrientationElementTemplateName { get; set; }
        public string GraphicScaleStyleName { get; set; }
        public string TableScaleStyleName { get; set; }
		public string CartographicInfoTextStyleName { get; set; } 
        #endregion
          /// <summary>
        /// Constructor for CPGeoReferenceSettings
        /// </summary>
        public CPGeoReferenceSettings( CPSettings parentSettings, CPGeoReferenceSettings geoRefSettings = null)
            : base(ObjectType.Undefined, 1) {
            //si geoRefSettings es NULL, crear unos valores por defecto
                this.ParentSettings = parentSettings;
                // A null geoRefSettings selects the defaults. GeoRefAziPrecisionType is assigned
                // in both branches, which matters because SerializeIn leaves it untouched when
                // reading format 1 data.
                if (geoRefSettings == null) {
                    this.DescriptiveModel = MetesAndBoundsModelType.AttachmentII;
                    this.DescryptiveFile = "TG";
                    // Defaults use five decimals for UTM coordinates, six for geodetic, eight for
                    // the scale factor, four for hectare areas and two for the other precisions.
                    this.GeoRefUTMCoordPrecision = 5;
                    this.GeoRefGeodeticCoordPrecision = 6;
                    this.GeoRefAngleAziPrecision = 2;
                    this.GeoRefMeridianConvergencePrecision = 2;
                    this.GeoRefScaleFactorPrecision = 8;
                    this.GeoRefAreaM2Precision = 2;
                    this.GeoRefAreaHaPrecision = 4;
                    this.GeoRefLinearPrecision = 2;
                    this.GeoRefElevationPrecision = 2;
                    this.AngUnit = AngularUnit.Degree;
                    this.NeighborTextStyleName = "TG";
					this.CartographicInfoTextStyleName = "TG";
                    this.InfoFrameTextStyleName = "TG";
                    this.AzimuthDistanceTextStyleName = "TG";
                    this.OrientationTextStyleName = "TG";
                    this.CartographicInfoElementTemplateName = "topoGRAPH\\TG";
                    this.OrientationElementTemplateName = "topoGRAPH\\TG";
                    this.GraphicScaleStyleName = "TG";
                    this.TableScaleStyleName = "TG";
                    this.GeoRefAziPrecisionType = AziPrecisionType.Seconds;
                } else {
                    // Each property is taken from geoRefSettings, so the new object starts equal
                    // to it, and later assignments on either object do not change the other.
                    this.DescriptiveModel = geoRefSettings.DescriptiveModel;
                    this.DescryptiveFile = geoRefSettings.DescryptiveFile;
                    this.GeoRefUTMCoordPrecision = geoRefSettings.GeoRefUTMCoordPrecision;
                    this.GeoRefGeodeticCoordPrecision = geoRefSettings.GeoRefGeodeticCoordPrecision;
                    this.GeoRefAngleAziPrecision = geoRefSettings.GeoRefAngleAziPrecision;
                    this.GeoRefMeridianConvergencePrecision = geoRefSettings.GeoRefMeridianConvergencePrecision;
                    this.GeoRefScaleFactorPrecision = geoRefSettings.GeoRefScaleFactorPrecision;
                    this.GeoRefAreaM2Precision = geoRefSettings.GeoRefAreaM2Precision;
                    this.GeoRefAreaHaPrecision = geoRefSettings.GeoRefAreaHaPrecision;
                    this.GeoRefLinearPrecision = geoRefSettings.GeoRefLinearPrecision;
                    this.GeoRefElevationPrecision = geoRefSettings.GeoRefElevationPrecision;
                    this.AngUnit = geoRefSettings.AngUnit;
                    this.NeighborTextStyleName = geoRefSettings.NeighborTextStyleName;
					this.CartographicInfoTextStyleName = geoRefSettings.CartographicInfoTextStyleName;
                    this.InfoFrameTextStyleName = geoRefSettings.InfoFrameTextStyleName;
                    this.AzimuthDistanceTextStyleName = geoRefSettings.AzimuthDistanceTextStyleName;
                    this.OrientationTextStyleName = geoRefSettings.OrientationTextStyleName;
                    this.CartographicInfoElementTemplateName = geoRefSettings.CartographicInfoElementTemplateName;
                    this.OrientationElementTemplateName = geoRefSettings.OrientationElementTemplateName;
                    this.GraphicScaleStyleName = geoRefSettings.GraphicScaleStyleName;
                    this.TableScaleStyleName = geoRefSettings.TableScaleStyleName;
                    this.GeoRefAziPrecisionType = geoRefSettings.GeoRefAziPrecisionType;
                }
        }
        #region Metodos de serializacion
        /// <summary>
        /// Metodo de deserializacion
        /// </summary>
        /// <param name="binStream">BinaryReader</param>
        public override void SerializeIn(BinaryReader binStream) {
            // The base read comes first because it loads Version, which the check below depends
            // on.
            base.SerializeIn(binStream);
            // Data with a Version below 100 has no format byte and goes straight into the fields,
            // so it is treated as format 1.
            byte geoRefSettingsVersion = 1;
            if (this.Version >= 100) {
                // A Version of 100 or more means SerializeOut wrote a format byte right after the
                // base data; that byte is currently 2.
                geoRefSettingsVersion = binStream.ReadByte();
            }
            // Formats 1 and 2 share this field list. A format byte of 0 skips every read and keeps
            // the current values.
            if (geoRefSettingsVersion >= 1) {
                this.DescriptiveModel = (MetesAndBoundsModelType)binStream.ReadInt32();
                this.DescryptiveFile = binStream.ReadString();
                this.GeoRefUTMCoordPrecision = binStream.ReadInt32();
                this.GeoRefGeodeticCoordPrecision = binStream.ReadInt32();
                this.GeoRefAngleAziPrecision = binStream.ReadInt32();
                this.GeoRefMeridianConvergencePrecision = binStream.ReadInt32();
                this.GeoRefScaleFactorPrecision = binStream.ReadInt32();
                this.GeoRefAreaM2Precision = binStream.ReadInt32();
                this.GeoRefAreaHaPrecision = binStream.ReadInt32();
                this.GeoRefLinearPrecision = binStream.ReadInt32();
                this.GeoRefElevationPrecision = binStream.ReadInt32();
                this.AngUnit = (AngularUnit)binStream.ReadInt32();
                this.NeighborTextStyleName = binStream.ReadString();
                this.CartographicInfoTextStyleName = binStream.ReadString();
                this.InfoFrameTextStyleName = binStream.ReadString();
                this.AzimuthDistanceTextStyleName = binStream.ReadString();
                this.OrientationTextStyleName = binStream.ReadString();
                this.CartographicInfoElementTemplateName = binStream.ReadString();
                this.OrientationElementTemplateName = binStream.ReadString();
                this.GraphicScaleStyleName = binStream.ReadString();
                this.TableScaleStyleName = binStream.ReadString();
                // Only format 2 carries the azimuth precision type. For format 1 the constructor's
                // value stays, e.g. Seconds for a default-built object.
                if (geoRefSettingsVersion >= 2) {
                    this.GeoRefAziPrecisionType = (AziPrecisionType)binStream.ReadInt32();
                }
            }
           
            this.DescriptiveModel = MetesAndBoundsModelType.AttachmentII;  

        }
        /// <summary>
        /// Metodo de serializacion
        /// </summary>
        /// <param name="binStream">BinaryWriter</param>
        public override void SerializeOut(BinaryWriter binStream) {
            // Set before base.SerializeOut so the header records 100, which tells SerializeIn to
            // expect the format byte written next.
            this.Version = 100; /// Control de versiones para grabaciones posteriores
            base.SerializeOut(binStream);
            // Format byte 2 announces that GeoRefAziPrecisionType follows at the end. Appending a
            // field needs a higher byte and a matching branch in SerializeIn.
            binStream.Write((byte)2);
            // Field order must mirror SerializeIn exactly: ints and enums go out as Int32, and
            // strings go out length-prefixed, so a null string property makes BinaryWriter throw
            // ArgumentNullException here.
            binStream.Write((int)this.DescriptiveModel);
            binStream.Write(this.DescryptiveFile);
            binStream.Write(this.GeoRefUTMCoordPrecision);
            binStream.Write(this.GeoRefGeodeticCoordPrecision);
            binStream.Write(this.GeoRefAngleAziPrecision);
            binStream.Write(this.GeoRefMeridianConvergencePrecision);
            binStream.Write(this.GeoRefScaleFactorPrecision);
            binStream.Write(this.GeoRefAreaM2Precision);
            binStream.Write(this.GeoRefAreaHaPrecision);
            binStream.Write(this.GeoRefLinearPrecision);
            binStream.Write(this.GeoRefElevationPrecision);
            binStream.Write((Int32)this.AngUnit);
            binStream.Write(this.NeighborTextStyleName);
            binStream.Write(this.CartographicInfoTextStyleName);
            binStream.Write(this.InfoFrameTextStyleName);
            binStream.Write(this.AzimuthDistanceTextStyleName);
            binStream.Write(this.OrientationTextStyleName);
            binStream.Write(this.CartographicInfoElementTemplateName);
            binStream.Write(this.OrientationElementTemplateName);
            binStream.Write(this.GraphicScaleStyleName);
            binStream.Write(this.TableScaleStyleName);
            // Written last to match the format-2 branch, which reads it last in SerializeIn.
            binStream.Write((int)this.GeoRefAziPrecisionType);
        }
        #endregion
    }
}
