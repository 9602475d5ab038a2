using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace TortaTix.Roads.HorizontalAlignment
{
    /// <summary>
    /// Clase que define elpunto de replanteo.
    /// </summary>
    public class CPStake : General.CPGeomNameableObject
    {
        [Browsable(false)]
        public CPStakeout Stakeout { get { return (CPStakeout)Parent; } set { Parent = value; } }
        
        /// <summary>
        /// Coordenadas del replanteo
        /// </summary>
        [Browsable(false)]
        public Point.CPPoint3D Position { get; set; }

        /// <summary>
        /// X
        /// </summary>
        public double? X { get { return Position.X; } set { Position.X = value.Value; } }

        /// <summary>
        /// Y
        /// </summary>
        public double? Y { get { return Position.Y; } set { Position.Y = value.Value; } }

        /// <summary>
        /// Z
        /// </summary>
        public double? Z { get { return Position.Z; } set { Position.Z = value.Value; } }

        /// <summary>
        /// Z
        /// </summary>
        public double? SingleAxisZ { get; set; }
        /// <summary>
        /// Z
        /// </summary>
        public double? LeftAxisZ { get; set; }
        /// <summary>
        /// Z
        /// </summary>
        public double? RightAxisZ { get; set; }

        /// <summary>
        /// Azimuth
        /// </summary>
        public General.CPAzimuth Azimuth { get; set; }

        /// <summary>
        /// Progresiva del replanteo
        /// </summary>
        public double? Progressive { get; set; }

        /// <summary>
        /// Conjunto de perfiles
        /// </summary>
        [Browsable(false)]
        public Roads.Sections.CPSectionProfileCollection ProfileCollection { get; set; }

        /// <summary>
        /// Conjunto de tipos de replanteo
        /// </summary>
        [Browsable(false)]
        public CPStakeTypeCollection StakeTypes { get; private set; }

        /// <summary>
        /// Curva horizontal asociada
        /// </summary>
        [Browsable (false)]
        public TortaTix.Roads.HorizontalAlignment.CPCurveH CurveH { get; set; }

        /// <summary>
        /// Guid de clotoide
        /// </summary>
        [Browsable(false)]
        public Guid CurveHGuid { get; set; }

        /// <summary>
        /// Collection to store grade elevation points for each vertical alignment
        /// </summary>
        private Dictionary<Guid, Roads.Super.CPCarriageway> gradeElevation = new Dictionary<Guid, Roads.Super.CPCarriageway>();

        /// <summary>
        /// Collection to store super elevation points for each vertical alignment
        /// </summary>
        private Dictionary<Guid, Roads.Super.CPSuperElevation> superElevation = new Dictionary<Guid, Roads.Super.CPSuperElevation>();

        /// <summary>
        /// Collection to store widening points for each vertical alignment
        /// </summary>
        private Dictionary<Guid, Roads.Super.CPWidening> widening = new Dictionary<Guid, Roads.Super.CPWidening>();

        /// <summary>
        /// Constructor.
        /// </summary>
        public CPStake(TortaTix.Roads.HorizontalAlignment.CPStakeout stakeout = null) :
            base (General.GeometricType.StakeoutPoint, "", "")
        {
            Position = new Point.CPPoint3D();
            SingleAxisZ = null;
            LeftAxisZ = null;
            RightAxisZ = null;
            Azimuth = new General.CPAzimuth();
            // PositiveInfinity means "no chainage yet". A stake left like this sorts after every
            // real chainage in CPStakeCollection.Insert.
            Progressive = double.PositiveInfinity;
            ProfileCollection = new Sections.CPSectionProfileCollection();
            StakeTypes = new CPStakeTypeCollection();
            Stakeout = stakeout;
            CurveH = null;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="point"></param>
        public CPStake(Point.CPPoint3D point, General.CPAzimuth azimuth, double progressive, CPStakeType type = null,
            string name = "", string description = "") : base(General.GeometricType.StakeoutPoint, name, description)
        {
            this.Position = new Point.CPPoint3D(point);
            this.SingleAxisZ = null;
            this.LeftAxisZ = null;
            this.RightAxisZ = null;
            this.Azimuth = new General.CPAzimuth(azimuth);
            this.Progressive = progressive;
            this.ProfileCollection = new Sections.CPSectionProfileCollection();
            this.StakeTypes = new CPStakeTypeCollection();
            if (type != null) this.StakeTypes.Add(type);
            CurveH = null;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="point"></param>
        public CPStake(CPStake point) : base(point)
        {
            Position = new Point.CPPoint3D(point.Position);
            SingleAxisZ = point.SingleAxisZ;
            LeftAxisZ = point.LeftAxisZ;
            RightAxisZ = point.RightAxisZ;
            Azimuth = new General.CPAzimuth(point.Azimuth);
            Progressive = point.Progressive;
            // Profiles are deep-copied, but CurveH stays a shared reference. The grade,
            // superelevation and widening dictionaries are not copied, so the copy starts with
            // them empty.
            ProfileCollection = new Sections.CPSectionProfileCollection();
            foreach (TortaTix.Roads.Sections.CPSectionProfile profile in point.ProfileCollection.Profiles)
                ProfileCollection.AddProfile(new Sections.CPSectionProfile(profile));
            StakeTypes = new CPStakeTypeCollection(point.StakeTypes);
            CurveH = point.CurveH;
        }

        /// <summary>
        /// Obtiene la cota del terreno en funcion de la seccion horizontal
        /// </summary>
        /// <returns></returns>
        public double? GetTerrainZ(CarriagewaySide side)
        {
            // Stakeout must be set before this call, because both branches read its horizontal
            // alignment.
            if (Stakeout.HAlignment.DualCarriageway == false)
            {
                // On a single carriageway with a displaced axis, the height comes from
                // SingleAxisZ. Otherwise it is the position Z, unless that holds the
                // PositiveInfinity "unset" marker, which yields null.
                if (Stakeout.HAlignment.SingleAxisDisplacement != 0)
                    return SingleAxisZ;
                else if (Position.Z != double.PositiveInfinity)
                    return Position.Z;
            }
            else
            {
                // On a dual carriageway any side other than Left returns RightAxisZ.
                if (side == CarriagewaySide.Left)
                    return LeftAxisZ;
                else
                    return RightAxisZ;
            }
            return null;
        }

        /// <summary>
        /// Indica si el pulto tiene algun tipo
        /// </summary>
        /// <returns></returns>
        public bool HasStakeType()
        {
            return StakeTypes.Count > 0;
        }

        /// <summary>
        /// Indica si el replanteo contiene un tipo determinado
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool HasStakeType(StakeType type, Guid guidStake)
        {
            return StakeTypes.Find(type, guidStake) != null;
        }

        /// <summary>
        /// Whether the stake holds a type of that kind, whatever its GUID.
        /// </summary>
        public bool HasStakeType(StakeType type)
        {
            return HasStakeType(type, Guid.Empty);
        }

        /// <summary>
        /// Elimina el tipo de replanteo que indica el parámetro type del punto de replanteo
        /// </summary>
        /// <param name="type">Tipo a eliminar</param>
        public void RemoveStakeType(StakeType type, Guid guidType)
        {
            StakeTypes.Remove(type, guidType);
        }

        /// <summary>
        /// Elimina todos los tipos de replanteo de la clase.
        /// </summary>
        public void RemoveAllStakeTypes()
        {
            // Clearing the types also drops every per-alignment grade, superelevation and widening
            // entry.
            StakeTypes.Clear();
            gradeElevation.Clear();
            superElevation.Clear();
            widening.Clear();
        }

        /// <summary>
        /// Añade un tipo de replanteo a la clase
        /// </summary>
        /// <param name="type">Tipo a añadir</param>
        public void AddStakeType(CPStakeType type)
        {
            // Duplicates are detected by the pair of type and type guid, so the same type with
            // another guid is added again.
            if (!HasStakeType(type.StakeType, type.GuidType))
                StakeTypes.Add(type);
        }

        /// <summary>
        /// Set the grade to calculate the carriageway cross section.
        /// </summary>
        /// <param name="guidVAlignment"></param>
        /// <param name="elevation"></param>
        /// <param name="side"></param>
        public void SetGrade(Guid guidVAlignment, double elevation, CarriagewaySide side)
        {
            // The first call for an alignment creates its carriageway entry. Later calls change
            // only the given side and leave the other side's stored value alone.
            if (gradeElevation.ContainsKey(guidVAlignment))
                gradeElevation[guidVAlignment].Set(elevation, side);
            else
            {
                Roads.Super.CPCarriageway point = new Roads.Super.CPCarriageway();
                point.Set(elevation, side);
                gradeElevation.Add(guidVAlignment, point);
            }
        }

        /// <summary>
        /// Gets the grade to calculate the carriageway cross section
        /// </summary>
        /// <param name="guidVAlignment"></param>
        /// <param name="side"></param>
        /// <returns></returns>
        public double? GetGrade(Guid guidVAlignment, CarriagewaySide side)
        {
            if (gradeElevation.ContainsKey(guidVAlignment))
                return gradeElevation[guidVAlignment].Get(side);
            return null;
        }

        /// <summary>
        /// Clears the left or right elevation of the grade
        /// </summary>
        /// <param name="side"></param>
        public void ClearGrade(Guid guidVerticalAlignment, CarriagewaySide side)
        {
            // Unlike RemoveGrade, this keeps the alignment's entry and nulls only one side.
            if (gradeElevation.ContainsKey(guidVerticalAlignment))
                gradeElevation[guidVerticalAlignment].Set(null, side);
        }

        /// <summary>
        /// Clears the gradeElevation
        /// </summary>
        public void RemoveGrade(Guid guidVerticalAlignment)
        {
            gradeElevation.Remove(guidVerticalAlignment);
        }

        public void SetSuperelevation(Guid guidVAlignment, Roads.Super.CPSuperElevation oSuperElev)
        {
            if (superElevation.ContainsKey(guidVAlignment))
                superElevation[guidVAlignment] = oSuperElev;
            else
                superElevation.Add(guidVAlignment, oSuperElev);
        }

        public Roads.Super.CPSuperElevation GetSuperelevation(Guid guidVAlignment)
        {
            if (superElevation.ContainsKey(guidVAlignment))
                return superElevation[guidVAlignment];
            return null;
        }

        /// <summary>
        /// Clears the left or right superelevation
        /// </summary>
        /// <param name="side"></param>
        public void ClearLeftRightSuperElevation(CarriagewaySide side, Guid guidVAlignment)
        {
            Roads.Super.CPSuperElevation oSuper = GetSuperelevation(guidVAlignment);
            if (oSuper != null)
            {
                // Both edges of the chosen carriageway are cleared, but the entry stays in the
                // dictionary. RemoveSuperelevation is what deletes it.
                if (side == CarriagewaySide.Left)
                {
                    oSuper.LeftCW.Left = null;
                    oSuper.LeftCW.Right = null;
                }
                else if (oSuper.RightCW != null)
                {
                    oSuper.RightCW.Left = null;
                    oSuper.RightCW.Right = null;
                }
            }
        }

        public void RemoveSuperelevation(Guid guidVAlignment)
        {
            superElevation.Remove(guidVAlignment);
        }

        public void SetWidening(Guid guidVAlignment, Roads.Super.CPWidening oWidening)
        {
            if (widening.ContainsKey(guidVAlignment))
                widening[guidVAlignment] = oWidening;
            else
                widening.Add(guidVAlignment, oWidening);
        }

        public Roads.Super.CPWidening GetWidening(Guid guidVAlignment)
        {
            if (widening.ContainsKey(guidVAlignment))
                return widening[guidVAlignment];
            return null;
        }

        /// <summary>
        /// Clears the left or right widening
        /// </summary>
        /// <param name="side"></param>
        public void ClearLeftRightWidening(CarriagewaySide side, Guid guidVAlignment)
        {
            Roads.Super.CPWidening oWidening = GetWidening(guidVAlignment);
            if (oWidening != null)
            {
                // Both edges of the chosen carriageway are cleared, but the entry stays in the
                // dictionary. RemoveWidening is what deletes it.
                if (side == CarriagewaySide.Left)
                {
                    oWidening.LeftCW.Left = null;
                    oWidening.LeftCW.Right = null;
                }
                else if (oWidening.RightCW != null)
                {
                    oWidening.RightCW.Left = null;
                    oWidening.RightCW.Right = null;
                }
            }
        }

        /// <summary>
        /// Clears the widening
        /// </summary>
        public void RemoveWidening(Guid guidVAlignment)
        {
            widening.Remove(guidVAlignment);
        }

        /// <summary>
        /// Retorna el perfil con el guid pasado en el parametro.
        /// </summary>
        /// <param name="guid"></param>
        /// <returns></returns>
        public Sections.CPSectionProfile GetProfile(Guid guid)
        {
            foreach (Sections.CPSectionProfile profile in ProfileCollection.Profiles)
                if (profile.Guid.CompareTo(guid) == 0)
                    return profile;
            return null;
        }

        /// <summary>
        /// Elimina, de la coleccion de perfiles la seccion con el guid pasado en el parámetro
        /// </summary>
        /// <param name="guid"></param>
        /// <returns>Retorna falso si no lo ha eliminado.</returns>
        public bool RemoveProfile(Guid guid)
        {
            for (int i = 0; i < ProfileCollection.Profiles.Count; ++i)
            {
                Sections.CPSectionProfile profile = ProfileCollection.Profiles[i];
                if (profile.Guid.CompareTo(guid) == 0)
                {
                    ProfileCollection.Profiles.RemoveAt(i);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Return a projection section made with the points of the template 
        /// </summary>
        /// <param name="projectProfileGuid"></param>
        /// <returns>Returns null if the zone has not profile</returns>
        public Sections.CPSectionProfileProject GetProjectPoints(Guid projectProfileGuid)
        {
            Sections.CPSectionProfile profile = GetProfile(projectProfileGuid);
            if (profile == null) return null;
            // The cast throws InvalidCastException if the profile with this guid is not a project
            // profile.
            Sections.CPSectionProfileProject breakPoints = (Sections.CPSectionProfileProject)profile;
            Sections.CPSectionProfileProject projectPoints = new Sections.CPSectionProfileProject();
            foreach (Sections.Template.CPTemplateObject gtEnt in breakPoints.References)
            {
                foreach (TortaTix.Roads.Sections.CPSectionProfilePoint point in gtEnt.Points)
                {
                    // Only platform, shoulder, embankment and bank points are kept. They are
                    // copied, so the result can change without touching the stake's own profile.
                    if (point.Code == Sections.Template.TemplateCode.LeftBorderSingleLeftPlatform ||
                        point.Code == Sections.Template.TemplateCode.CenterSingleLeftPlatform ||
                        point.Code == Sections.Template.TemplateCode.RightBorderSingleLeftPlatform ||
                        point.Code == Sections.Template.TemplateCode.LeftBorderRightPlatform ||
                        point.Code == Sections.Template.TemplateCode.CenterRightPlatform ||
                        point.Code == Sections.Template.TemplateCode.RightBorderRightPlatform ||
                        point.Code == Sections.Template.TemplateCode.LeftBorderSingleLeftShoulder ||
                        point.Code == Sections.Template.TemplateCode.RightBorderSingleLeftShoulder ||
                        point.Code == Sections.Template.TemplateCode.LeftBorderRightShoulder ||
                        point.Code == Sections.Template.TemplateCode.RightBorderRightShoulder ||
                        point.Code == Sections.Template.TemplateCode.EmbankmentOffset ||
                        point.Code == Sections.Template.TemplateCode.EmbankmentStart ||
                        point.Code == Sections.Template.TemplateCode.Bank
                        )
                    projectPoints.Points.Add(new TortaTix.Roads.Sections.CPSectionProfilePoint(point));
                }
            }
            projectPoints.SortPoints();
            return projectPoints;
        }

        /// <summary>
        /// Coordenadas en texto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (Position != null)
                return "[Point: " + Position.ToString() + "] " + base.ToString();
            else
                return base.ToString();
        }

        /// <summary>
        /// This method is used to know if the point has superelevations.
        /// </summary>
        /// <returns></returns>
        public bool IsSuperElevationType()
        {
            foreach (CPStakeType stakeType in StakeTypes)
                if (stakeType.StakeType == StakeType.LeftCWSuperelevation ||
                    stakeType.StakeType == StakeType.RightCWSuperelevation) return true;
            return false;
        }

        /// <summary>
        /// This method is used to know if the point has widening.
        /// </summary>
        /// <returns></returns>
        public bool IsWideningType()
        {
            foreach (CPStakeType stakeType in StakeTypes)
                if (stakeType.StakeType == StakeType.LeftCWWidening ||
                    stakeType.StakeType == StakeType.RightCWWidening) return true;
            return false;
        }

        /// <summary>
        /// Indica si la zona es del tipo insercion
        /// </summary>
        /// <returns></returns>
        public bool IsInsertionType()
        {
            foreach (CPStakeType stakeType in StakeTypes)
                if (stakeType.StakeType == StakeType.Insertion) return true;
            return false;
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Fields are read only when the base reports Version 1. For any other version the
            // stake keeps its constructor defaults and nothing more is consumed from the stream.
            if (Version == 1)
            {
                this.Position.SerializeIn(binStream);
                double value = binStream.ReadDouble();
                SingleAxisZ = (value != double.PositiveInfinity ? value : null);
                value = binStream.ReadDouble();
                LeftAxisZ = (value != double.PositiveInfinity ? value : null);
                value = binStream.ReadDouble();
                RightAxisZ = (value != double.PositiveInfinity ? value : null);
                Azimuth.SerializeIn(binStream);
                Progressive = binStream.ReadDouble();
                ProfileCollection = new Sections.CPSectionProfileCollection();
                ProfileCollection.SerializeIn(binStream);
                StakeTypes = new CPStakeTypeCollection();
                StakeTypes.SerializeIn(binStream);
                gradeElevation.Clear();
                int size = binStream.ReadInt32();
                for (int i = 0; i < size; ++i)
                {
                    string stringGuid = binStream.ReadString();
                    Guid guid = new Guid(stringGuid);
                    Roads.Super.CPCarriageway grade = new Roads.Super.CPCarriageway();
                    grade.SerializeIn(binStream);
                    // Add throws on a repeated guid, so a file with duplicate grade keys fails to
                    // load. The superelevation and widening loops below instead let the last entry
                    // win.
                    gradeElevation.Add(guid, grade);
                }
                superElevation = new Dictionary<Guid, Roads.Super.CPSuperElevation>();
                size = binStream.ReadInt32();
                for (int i = 0; i < size; ++i)
                {
                    string stringGuid = binStream.ReadString();
                    Guid guid = new Guid(stringGuid);
                    Roads.Super.CPSuperElevation elevation = new Roads.Super.CPSuperElevation();
                    elevation.SerializeIn(binStream);
                    if (superElevation.ContainsKey(guid))
                        superElevation[guid] = elevation;
                    else
                        superElevation.Add(guid, elevation);
                }
                widening = new Dictionary<Guid, Roads.Super.CPWidening>();
                size = binStream.ReadInt32();
                for (int i = 0; i < size; ++i)
                {
                    string stringGuid = binStream.ReadString();
                    Guid guid = new Guid(stringGuid);
                    Roads.Super.CPWidening wide = new Roads.Super.CPWidening();
                    wide.SerializeIn(binStream);
                    if (widening.ContainsKey(guid))
                        widening[guid] = wide;
                    else
                        widening.Add(guid, wide);
                }
                // This only stores the guid. The CurveH reference itself is set by the owning
                // collection, which can look up the alignment's curves.
                string textCurveHGuid = binStream.ReadString();
                CurveHGuid = new Guid(textCurveHGuid);
            }
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            Position.SerializeOut(binStream);
            // A missing height is written as PositiveInfinity, and SerializeIn turns
            // PositiveInfinity back into null. A real height of PositiveInfinity therefore reloads
            // as null.
            binStream.Write((SingleAxisZ.HasValue ? SingleAxisZ.Value : double.PositiveInfinity));
            binStream.Write((LeftAxisZ.HasValue ? LeftAxisZ.Value : double.PositiveInfinity));
            binStream.Write((RightAxisZ.HasValue ? RightAxisZ.Value : double.PositiveInfinity));
            Azimuth.SerializeOut(binStream);
            binStream.Write(Progressive.Value);
            ProfileCollection.SerializeOut(binStream);
            StakeTypes.SerializeOut(binStream);
            binStream.Write(gradeElevation.Count);
            foreach (KeyValuePair<Guid, Roads.Super.CPCarriageway> pair in gradeElevation)
            {
                string guid = pair.Key.ToString();
                binStream.Write(guid);
                pair.Value.SerializeOut(binStream);
            }
            binStream.Write(superElevation.Count);
            foreach (KeyValuePair<Guid, Roads.Super.CPSuperElevation> pair in superElevation)
            {
                string guid = pair.Key.ToString();
                binStream.Write(guid);
                pair.Value.SerializeOut(binStream);
            }
            binStream.Write(widening.Count);
            foreach (KeyValuePair<Guid, Roads.Super.CPWidening> pair in widening)
            {
                string guid = pair.Key.ToString();
                binStream.Write(guid);
                pair.Value.SerializeOut(binStream);
            }
            // Guid.Empty marks a stake with no horizontal curve. CPStakeCollection.SerializeIn
            // resolves the stored guid back to a curve object after reading.
            if (CurveH == null) binStream.Write(Guid.Empty.ToString());
            else binStream.Write(CurveH.Guid.ToString());
        }
    }

    /// <summary>
    /// Clase que gestiona la coleccion de replanteo
    /// </summary>
    public class CPStakeCollection : BindingList<CPStake>
    {
        /// <summary>
        /// Replanteo al que pertenecen los puntos
        /// </summary>
        private CPStakeout stakeout;
        private CPStakeout Stakeout { get { return stakeout; } set { stakeout = value; } }

        private CPStakeCollection() { }

        public CPStakeCollection(CPStakeout stakeout)
        {
            if (stakeout == null)
                throw new Exception("CPStakeoutPointCollection: stakeout parameter cannot be null");
            this.Stakeout = stakeout;
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        public CPStakeCollection(CPStakeCollection stakes, CPStakeout stakeout = null)
        {
            if (stakeout != null) Stakeout = stakeout;
            else Stakeout = stakes.Stakeout;
            foreach (CPStake stake in stakes)
            {
                // Each copy is re-parented to this collection's stakeout.
                CPStake stake2 = new CPStake(stake);
                stake2.CurveH = stake.CurveH;
                stake2.Stakeout = Stakeout;
                this.Add(stake2);
            }
        }

        /// <summary>
        /// Metodo que obtiene el primer elemento de la coleccion con la progresiva pasada como parámetro.
        /// </summary>
        /// <param name="progressive"></param>
        /// <returns></returns>
        public CPStake Get(double progressive)
        {
            // Exact floating-point equality, so a chainage that differs only by rounding is not
            // found.
            return this.Where(p => p.Progressive == progressive).FirstOrDefault();
        }

        /// <summary>
        /// Metodo Add que añade un elemento a la colleccion
        /// </summary>
        /// <param name="stake"></param>
        public void Add(CPStake stake)
        {
            base.Add(stake);
            stake.Stakeout = Stakeout;
        }

        /// <summary>
        /// Keeps the collection ordered by ascending chainage. Example: inserting 150 into [100,
        /// 200] puts it at index 1. A stake with a chainage equal to an existing one goes after it,
        /// and a null chainage is appended at the end.
        /// </summary>
        public int Insert(CPStake stake)
        {
            for (int i = 0; i < this.Count; ++i)
            {
                if (stake.Progressive < this[i].Progressive)
                {
                    stake.Stakeout = Stakeout;
                    this.Insert(i, stake);
                    return i;
                }
            }
            Add(stake);
            return (this.Count - 1);
        }

        /// <summary>
        /// Elimina de todos los puntos de replanteo el tipo de replanteo pasado como parámetro
        /// </summary>
        /// <param name="type">Tipo a eliminar</param>
        public void RemoveStakeType(StakeType type, Guid guidType)
        {
            // The loop runs backwards so removing a stake does not skip the next one. A stake left
            // with no types at all is dropped from the collection.
            for (int i = this.Count - 1; i >= 0; --i)
            {
                CPStake point = this[i];
                point.RemoveStakeType(type, guidType);
                if (point.HasStakeType() == false)
                    this.Remove(point);
            }
        }

        /// <summary>
        /// Obtiene una coleccion de puntos de replanteo en función de su tipo.
        /// </summary>
        /// <param name="type">Tipo de punto de replanteo</param>
        /// <returns></returns>
        public CPStakeCollection Get(StakeType type, Guid guidType)
        {
            CPStakeCollection coll = new CPStakeCollection(Stakeout);
            foreach (CPStake point in this)
            {
                if (point.HasStakeType(type, guidType) == true)
                    coll.Add(point);
            }
            return coll;
        }

        /// <summary>
        /// Obtiene la coleccion de puntos de replanteo con los tipos pasados en el parámetro
        /// </summary>
        /// <param name="types"></param>
        /// <returns></returns>
        public CPStakeCollection Get(CPStakeTypeCollection types)
        {
            CPStakeCollection coll = new CPStakeCollection(Stakeout);
            foreach (CPStake point in this)
                foreach (CPStakeType type in types)
                {
                    if (point.HasStakeType(type.StakeType, type.GuidType) == true)
                    {
                        coll.Add(point);
                        // The break adds each stake only once, even when it matches several of the
                        // requested types. The result holds the same stake objects, not copies.
                        break;
                    }
                }
            return coll;
        }

        public void GetMaxMin(CarriagewaySide side, out double max, out double min)
        {
            // If no stake has a height on this side, max stays NegativeInfinity and min stays
            // PositiveInfinity, so callers must check for that.
            max = double.NegativeInfinity;
            min = double.PositiveInfinity;
            double? value;
            foreach (CPStake stake in this)
            {
                value = stake.GetTerrainZ(side);
                if (value != null)
                {
                    min = Math.Min(value.Value, min);
                    max = Math.Max(value.Value, max);
                }
            }
        }

        public void SerializeIn(BinaryReader binStream)
        {            
            // Stakes are appended to any existing contents, because the collection is not cleared
            // first.
            int size = binStream.ReadInt32();
            for (int i = 0; i < size; ++i)
            {
                CPStake stake = new CPStake(stakeout);
                stake.SerializeIn(binStream);
                stake.CurveH = stakeout.HAlignment.Curves.Get(stake.CurveHGuid);
                this.Add(stake);
            }
        }

        public void SerializeOut(BinaryWriter binStream)
        {            
            binStream.Write(this.Count);
            foreach (CPStake point in this)
                point.SerializeOut(binStream);
        }
    }
}
