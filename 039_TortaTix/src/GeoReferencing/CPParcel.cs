/*
 * Holds one land parcel: its identification, location, owner, certifier and technician, datum and
 * meridian, traverse points, neighbouring boundaries and registry-office data, and can write it to
 * and read it from a binary stream. The default constructor sets empty strings, -1 and NotDefined
 * values, and ValidateParcelFillData reports those values as unfilled, with
 * ValidateGeoReferencingData adding the datum checks. ChangeParcelSense and ChangeBoundariesSense
 * rebuild the point and boundary lists in reverse order. SerializeOut and SerializeIn must keep
 * the same field order: the base record goes first, then a parcel version byte, and the
 * registry-office fields come last and are read only from version 2 streams.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SysaNix;
using TortaTix.GeoReferencing;
using TortaTix.Point;
using TortaTix.Surveying;
using TortaTix.Surveying.Configurations;
using TortaTix.Georeferencing;
using TortaTix.Surveying.GeoDatum;

namespace TortaTix.GeoReferencing
{
    public class CPParcel: CPNameable
    {
        public List<ulong> ElementIDList { get; set; }
        public CPTopographicPointCollection TraversePoints { get; set; }
        public CPAddress SiteLocation { get; set; }
        public CPOwner Owner { get; set; }
        public string SNCRCode { get; set; }
        public string RegisteringNumber { get; set; }
        public CPCertifier Certifier { get; set; }
        public String DatumName { get; set; }
        /// <summary>
        /// Holds -1 when no meridian is set, which ValidateGeoReferencingData reports and
        /// SerializeOut writes unchanged.
        /// </summary>
        public int CentralMeridian { get; set; }
        public Hemisphere NSHemisphere { get; set; }
        public EWHemisphere EWHemisphere { get; set; }
        public DateTime Date { get; set; }
        public double Area { get; set; }
        public double Perimeter { get; set; }
        public CPBoundaryCollection Boundaries { get; set; }
        public CPGeoReferenceFrame GeoRefFrame { get; set; }
        /// <summary>
        /// Starts as Invalid; ChangeParcelSense turns any value other than Clockwise into
        /// Clockwise, so an Invalid sense becomes Clockwise after one call.
        /// </summary>
        public ParcelSense Sense { get; set; }

        public StartPointLocationType StartPointPosition { get; set; }
        
        public CPTopographicPoint GraphStartPoint { get; set; }
        public CPTopographicPoint GraphGeoReferencedPoint { get; set; }

        /// <summary>
        /// Must be non-blank for ValidateParcelFillData to pass; it is written and read as a plain
        /// string.
        /// </summary>
        private string folderRoot = "";
        public string FolderRoot 
        {
            get { return folderRoot; } 
            set { folderRoot = value; }
        }

        public CPTopographicPointCollection TraverseTopogPoints { get; set; }
        public CPTopographicPointCollection TraverseGeodeticPoints { get; set; }

        //CNHS
        public NatureOfService ServiceNature { get; set; }
        public NatureOfArea AreaNature { get; set; }
        public SituationOfArea AreaSituation { get; set; }
        public string RegOfficeCode { get; set; }
        public WhatSide SideInfo { get; set; }
        public string LotName { get; set; }
        /// <summary>
        /// Starts at -1 for an unset lot and is serialized as a 32-bit integer.
        /// </summary>
        public Int32 LotNumber { get; set; }

        /// <summary>
        /// Every string starts empty and every owned object is created here, so the Trim calls in
        /// ValidateParcelFillData find a value on a fresh parcel.
        /// </summary>
        public CPParcel(): base(0, "", "")
        {
            ElementIDList = new List<ulong>();
            TraversePoints = new CPTopographicPointCollection();
            SiteLocation = new CPAddress();
            Owner = new CPOwner();
            SNCRCode = "";
            RegisteringNumber = "";
            DatumName = "";
            CentralMeridian = -1;
            NSHemisphere = Hemisphere.Southern;
            EWHemisphere = EWHemisphere.West;
            Certifier = new CPCertifier();
            Date = new DateTime();
            Area = 0;
            Perimeter = 0;
            Boundaries = new CPBoundaryCollection();
            GeoRefFrame = new CPGeoReferenceFrame();
            Sense = ParcelSense.Invalid;
            StartPointPosition = StartPointLocationType.NorthernMost;
            GraphStartPoint = new CPTopographicPoint();
            GraphGeoReferencedPoint = new CPTopographicPoint();
            folderRoot = "";
            //CNHS
            ServiceNature = NatureOfService.NotDefined;
            AreaNature = NatureOfArea.NotDefined;
            AreaSituation = SituationOfArea.NotDefined;
            RegOfficeCode = "";
            LotName = "";
            LotNumber = -1;
            SideInfo = WhatSide.None;
        }
        /// <summary>
        /// ElementIDList, TraversePoints, Owner and Certifier are built as new objects from the
        /// source, while SiteLocation, Boundaries, GeoRefFrame and both graph points are assigned
        /// by reference. The copy therefore shares those objects with the source, so
        /// ChangeBoundariesSense on the copy also reorders the source's boundaries.
        /// </summary>
        public CPParcel(CPParcel parcel): base(parcel.Name, parcel.Description) 
        {
            ElementIDList = new List<ulong>(parcel.ElementIDList);
            TraversePoints = new CPTopographicPointCollection(parcel.TraversePoints);
            SiteLocation = parcel.SiteLocation;
            Owner = new CPOwner(parcel.Owner);
            SNCRCode = parcel.SNCRCode;
            RegisteringNumber = parcel.RegisteringNumber;
            DatumName = parcel.DatumName;
            CentralMeridian = parcel.CentralMeridian;
            NSHemisphere = parcel.NSHemisphere;
            EWHemisphere = parcel.EWHemisphere;
            Certifier = new CPCertifier(parcel.Certifier);
            Date = parcel.Date;
            Area = parcel.Area;
            Perimeter = parcel.Perimeter;
            Boundaries = parcel.Boundaries;
            GeoRefFrame = parcel.GeoRefFrame;
            Sense = parcel.Sense;
            StartPointPosition = parcel.StartPointPosition;
            GraphStartPoint = parcel.GraphStartPoint;
            GraphGeoReferencedPoint = parcel.GraphGeoReferencedPoint;
            FolderRoot = parcel.FolderRoot;
            ServiceNature = parcel.ServiceNature;
            AreaNature = parcel.AreaNature;
            AreaSituation = parcel.AreaSituation;
            RegOfficeCode = parcel.RegOfficeCode;
            LotName = parcel.LotName;
            LotNumber = parcel.LotNumber;
            SideInfo = parcel.SideInfo;
        }
        
        /// <summary>
        /// Reverses the traverse, so [A, B, C] becomes [C, B, A]. Walking an arc the other way
        /// reverses its turn, so each arc centre swaps between CCW and CW, and Sense flips to
        /// match.
        /// </summary>
        public void ChangeParcelSense()
        {
            // The points are copied first because the live list is cleared before the loop reads
            // from it.
            CPTopographicPointCollection points = new CPTopographicPointCollection(this.TraversePoints);
            this.TraversePoints.Clear();
            for (int i = points.Count - 1; i >= 0; i--)
            {
                CPTopographicPoint point = points[i];
                if (point.Point.GeometricType == TortaTix.General.GeometricType.CenterPointCCW)
                {
                    point.Point.GeometricType = TortaTix.General.GeometricType.CenterPointCW;
                }
                else if (point.Point.GeometricType == TortaTix.General.GeometricType.CenterPointCW)
                {
                    point.Point.GeometricType = TortaTix.General.GeometricType.CenterPointCCW;
                }
                this.TraversePoints.Add(point);
            }
            Sense = (Sense == ParcelSense.Clockwise) ? ParcelSense.CounterClockwise : ParcelSense.Clockwise;
        }

        /// <summary>
        /// Reverses the boundary order and swaps each boundary's start and end points, so a chain
        /// A→B, B→C becomes C→B, B→A. Sense and TraversePoints are left unchanged.
        /// </summary>
        public void ChangeBoundariesSense()
        {
            // The list is copied first because Boundaries is cleared before the reversed copy is
            // added back.
            CPBoundaryCollection boundaries = new CPBoundaryCollection(this.Boundaries);
            this.Boundaries.Clear();
            foreach (CPBoundary boundary in boundaries.Reverse<CPBoundary>())
            {
                var tmp = boundary.StartPoint;
                boundary.StartPoint = boundary.EndPoint;
                boundary.EndPoint = tmp;
                this.Boundaries.Add(boundary);
            }
        }

        /// <summary>
        /// Returns a new point with the name, description and a copied position of the traverse
        /// point that lies furthest in the requested direction. A point replaces the current one
        /// only when it is strictly further, so on a tie the first in traverse order wins. Any type
        /// not matched as North, East or South is handled as WesternMost.
        /// </summary>
        public CPTopographicPoint GetLocationTypePoint(StartPointLocationType type)
        {
            // The seeds start at the opposite extreme, so the first traverse point always replaces
            // them. With no traverse points the unnamed seed is returned, for example a
            // NorthernMost point with Y = -Double.MaxValue.
            double max = Double.MaxValue;
            CPTopographicPoint northMost = new CPTopographicPoint("", "", new CPPoint3D(0, -max, 0));
            CPTopographicPoint eastMost = new CPTopographicPoint("", "", new CPPoint3D(-max, 0, 0));
            CPTopographicPoint southMost = new CPTopographicPoint("", "", new CPPoint3D(0, max, 0));
            CPTopographicPoint westMost = new CPTopographicPoint("", "", new CPPoint3D(max, 0, 0));
            foreach (CPTopographicPoint pt in this.TraversePoints)
            {
                
                if (type == StartPointLocationType.NorthernMost)
                {
                    if (pt.Y > northMost.Y)
                    {
                        northMost = new CPTopographicPoint(pt.Name, pt.Description, new CPPoint3D(pt.Point));
                    }
                }
                else if (type == StartPointLocationType.EasternMost)
                {
                    if (pt.X > eastMost.X)
                    {
                        eastMost = new CPTopographicPoint(pt.Name, pt.Description, new CPPoint3D(pt.Point));
                    }
                }
                else if (type == StartPointLocationType.SouthernMost)
                {
                    if (pt.Y < southMost.Y)
                    {
                        southMost = new CPTopographicPoint(pt.Name, pt.Description, new CPPoint3D(pt.Point));
                    }
                }
                else // WesternMost
                {
                    if (pt.X < westMost.X)
                    {
                        westMost = new CPTopographicPoint(pt.Name, pt.Description, new CPPoint3D(pt.Point));
                    }
                }
            }
            if (type == StartPointLocationType.NorthernMost)
                return northMost;
            else if (type == StartPointLocationType.EasternMost)
                return eastMost;
            else if (type == StartPointLocationType.SouthernMost)
                return southMost;
            else
                return westMost;
        }

        /// <summary>
        /// Collects one message for each missing item, each followed by "\n\r", and returns them in
        /// check order; an empty builder means every check passed.
        /// </summary>
        public StringBuilder ValidateParcelFillData()
        {
            StringBuilder errorMsg = new StringBuilder();

            //Identificação da parcela
            if (this.Name.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.ParcelIDNotInformed + "\n\r");

            //Localização da parcela
            if (this.SiteLocation.Municipality.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.MunicipalityNotInformed + "\n\r");
            if (this.SiteLocation.StreetName.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.LocationNotInformed + "\n\r");
            if (this.SiteLocation.State.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.StateNotInformed + "\n\r");

            if (this.SNCRCode.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.SNCRNotInformed + "\n\r");
            if (this.RegisteringNumber.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.RegistryNumberNotInformed + "\n\r");

            //Proprietario
            if (this.Owner.EntityType == TypeOfEntity.NotDefined)
                errorMsg.Append(GeoRefValidationStrings.OwnerEntityTypeNotInformed + "\n\r");
            if (this.Owner.Name.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.OwnerNotInformed + "\n\r");
            // The owner passes if either the CPF or the CNPJ is filled.
            if (this.Owner.Cpf.Trim().Length == 0 && this.Owner.Cnpj.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.OwnerCPFCNPJNotInformed + "\n\r");

            //Certificação
            if (this.Certifier.Name.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.CertifierNotInformed + "\n\r");
            if (this.Certifier.Code.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.CertifierCodeNotInformed + "\n\r");

            //Técnico
            if (this.Certifier.Techinician.Name.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.TechnicianNotInformed + "\n\r");
            if (this.Certifier.Techinician.Profession.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.TecnicianProfessionNotInformed + "\n\r");
            if (this.Certifier.Techinician.CREA.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.TechnicianCREANotInformed + "\n\r");
            if (this.Certifier.Techinician.ART.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.TechnicianARTNotInformed + "\n\r");

            //Georreferenciamento
            this.ValidateGeoReferencingData(ref errorMsg);

            //Pasta de edição
            if (this.FolderRoot.Trim().Length == 0)
                errorMsg.Append(GeoRefValidationStrings.GeoRefEditFolderNotInformed + "\n\r");
            

            // The found flags are reset for each neighbour with an owner, so every such neighbour
            // is checked on its own data.
            bool foundOwner = false;
            bool foundRegistry = false;
            bool foundDescritionInfo = false;
            bool foundCodeCNS = false;
            // Boundaries with a blank owner are skipped. The loop stops at the first neighbour
            // with an owner that fails a check, so at most one neighbour message is added. For
            // example, if the second of three owned neighbours lacks its CNS code, only that
            // message is added and the third is not checked.
            foreach (CPBoundary boundary in this.Boundaries)
            {
                if (boundary.Owner.Trim().Length > 0)
                {
                    foundOwner = true;
                    foundCodeCNS = false;
                    foundRegistry = false;
                    foundDescritionInfo = false;
                    if (boundary.CodeCNS.Trim().Length > 0)
                    {
                        foundCodeCNS = true;
                    }
                    if (boundary.Registry.Trim().Length > 0)
                    {
                        foundRegistry = true;
                    }
                    if (boundary.DescritiveText.Trim().Length > 0)
                    {
                        foundDescritionInfo = true;
                    }
                    if (!foundCodeCNS)
                    {
                        errorMsg.Append(GeoRefValidationStrings.NeighborCNSCodeNotInformed + "\n\r");
                        break;
                    }
                    // A neighbour needs either a registry or a descriptive text; the general
                    // registry-number message is reused for this case.
                    if (!foundRegistry && !foundDescritionInfo)
                    {
                        errorMsg.Append(GeoRefValidationStrings.RegistryNumberNotInformed + "\n\r");
                        break;
                    }
                }
            }

            // Added when no boundary has an owner, including when Boundaries is empty.
            if (!foundOwner)
            {
                errorMsg.Append(GeoRefValidationStrings.NeighborOwnerNotInformed + "\n\r");
            }

            return errorMsg;
        }
        
        /// <summary>
        /// Appends to the caller's builder, which ValidateParcelFillData calls in the middle of its
        /// checks, so these messages come after the technician messages.
        /// </summary>
        public void ValidateGeoReferencingData(ref StringBuilder errorMsg)
        {
            if (this.DatumName.Length == 0)
            {
                errorMsg.Append(GeoRefValidationStrings.GeoRefDatumNotInformed + "\n\r");
            }
            if (this.CentralMeridian == -1)
            {
                errorMsg.Append(GeoRefValidationStrings.GeoRefCMNotInformed + "\n\r");
            }
            // The reference point counts as unset when either plan coordinate is positive
            // infinity.
            if (this.GraphGeoReferencedPoint.X == Double.PositiveInfinity ||
                this.GraphGeoReferencedPoint.Y == Double.PositiveInfinity)
            {
                errorMsg.Append(GeoRefValidationStrings.GeoRefReferencePointNotInformed + "\n\r");
            }
        }

        /// <summary>
        /// Reads fields in the same order SerializeOut writes them. The base record must be read
        /// first because its Version decides whether a parcel version byte follows. The location,
        /// owner, certifier, boundaries and graph points are filled in place, while TraversePoints
        /// and ElementIDList are replaced by new lists.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            byte cpParcelVersion = 1;
            // Streams whose base version is below 100 have no version byte and are read with the
            // version 1 layout.
            if (this.Version >= 100)
                cpParcelVersion = binStream.ReadByte();

            if (cpParcelVersion >= 1)
            {
                this.SiteLocation.SerializeIn(binStream);
                this.Owner.SerializeIn(binStream);
                this.SNCRCode = binStream.ReadString();
                this.RegisteringNumber = binStream.ReadString();
                this.DatumName = binStream.ReadString();
                this.CentralMeridian = binStream.ReadInt32();
                this.NSHemisphere = (Hemisphere)binStream.ReadInt32();
                this.EWHemisphere = (EWHemisphere)binStream.ReadInt32();
                this.Certifier.SerializeIn(binStream);
                // The date is stored as DateTime ticks; the DateTime(long) constructor used here
                // returns it with Kind Unspecified.
                Int64 key = binStream.ReadInt64();
                this.Date = new DateTime(key);
                this.Area = binStream.ReadDouble();
                this.Perimeter = binStream.ReadDouble();
                this.Boundaries.SerializeIn(binStream);
                this.Sense = (ParcelSense)binStream.ReadInt32();
                // The point count is stored just before the points, as SerializeOut writes it.
                Int32 count = binStream.ReadInt32();
                this.TraversePoints = new CPTopographicPointCollection();
                for (int i = 0; i < count; ++i)
                {
                    CPTopographicPoint pt = new CPTopographicPoint();
                    pt.SerializeIn(binStream);
                    this.TraversePoints.Add(pt);                    
                }
                this.ElementIDList = new List<ulong>();
                count = binStream.ReadInt32();
                for (int i = 0; i < count; ++i)
                {
                    // The ID was written as an 8-byte ulong, and the cast back from Int64 keeps
                    // the same 64 bits, so IDs above Int64.MaxValue are read back unchanged.
                    ulong ID = (ulong)binStream.ReadInt64();
                    this.ElementIDList.Add(ID);
                }
                this.GraphStartPoint.SerializeIn(binStream);
                this.GraphGeoReferencedPoint.SerializeIn(binStream);
                this.StartPointPosition = (StartPointLocationType)binStream.ReadInt32();
                this.FolderRoot = binStream.ReadString();

                // Version 1 streams end before these fields, so the parcel keeps its NotDefined,
                // empty and -1 defaults for them.
                if (cpParcelVersion >= 2)
                {
                    //CNHS
                    this.ServiceNature = (NatureOfService)binStream.ReadInt32();
                    this.AreaNature = (NatureOfArea)binStream.ReadInt32();
                    this.AreaSituation = (SituationOfArea)binStream.ReadInt32();
                    this.RegOfficeCode = binStream.ReadString();
                    this.LotName = binStream.ReadString();
                    this.LotNumber = binStream.ReadInt32();
                    this.SideInfo = (WhatSide)binStream.ReadInt32();
                }
            }
        }

        /// <summary>
        /// Writes the base record first, then the parcel fields in the order SerializeIn reads
        /// them.
        /// </summary>
        public override void SerializeOut(BinaryWriter binStream)
        {
            // Setting Version to 100 before the base record is written tells SerializeIn that a
            // parcel version byte follows; this also changes Version on this object.
            base.Version = 100;
            base.SerializeOut(binStream);

            // The version 2 layout, which includes the registry-office fields, is always written.
            binStream.Write((byte)2); //Versão da parcela
            
            this.SiteLocation.SerializeOut(binStream);
            this.Owner.SerializeOut(binStream);
            binStream.Write(this.SNCRCode);
            binStream.Write(this.RegisteringNumber);
            binStream.Write(this.DatumName);
            // The magnitude is written (the hemisphere is kept apart), but the -1 sentinel is kept
            // as is, so an unset meridian is read back as unset.
            binStream.Write(this.CentralMeridian == -1 ? -1 : Math.Abs(this.CentralMeridian));
            binStream.Write((Int32)this.NSHemisphere);
            binStream.Write((Int32)this.EWHemisphere);

            this.Certifier.SerializeOut(binStream);
            // Only the ticks are stored, so DateTimeKind is not kept.
            binStream.Write(this.Date.Ticks);
            binStream.Write(this.Area);
            binStream.Write(this.Perimeter);

            this.Boundaries.SerializeOut(binStream);
            binStream.Write((Int32)this.Sense);
            // The count prefix tells SerializeIn how many points to read.
            binStream.Write(this.TraversePoints.Count);
            for (int i = 0; i < this.TraversePoints.Count; ++i)
            {
                this.TraversePoints[i].SerializeOut(binStream);
            }
            binStream.Write(this.ElementIDList.Count);
            for (int i = 0; i < this.ElementIDList.Count; ++i)
            {
                // Each ID is written as an 8-byte ulong, matching the ReadInt64 in SerializeIn.
                binStream.Write(this.ElementIDList[i]);
            }
            this.GraphStartPoint.SerializeOut(binStream);
            this.GraphGeoReferencedPoint.SerializeOut(binStream);
            binStream.Write((Int32)this.StartPointPosition);
            binStream.Write(this.FolderRoot);
            //CNHS
            binStream.Write((Int32)this.ServiceNature);
            binStream.Write((Int32)this.AreaNature);
            binStream.Write((Int32)this.AreaSituation);
            binStream.Write(this.RegOfficeCode);
            binStream.Write(this.LotName);
            binStream.Write(this.LotNumber);
            binStream.Write((Int32)this.SideInfo);
        }
    }
}
