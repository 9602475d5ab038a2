using System;
using System.Drawing;
using Bentley.Geometry;
using Bentley.Civil;
using Bentley.Civil.Graphics;
using Bentley.Civil.Objects;
using Bentley.Civil.Geometry;
using Bentley.Civil.Geometry.Linear;
using Bentley.ECSystem.Repository;

namespace Bentley.Civil.CadSystem
{
	/// <summary>
	/// Specifies Civil version information.
	/// </summary>
	public struct CivilVersionNumber
	{
		/// <summary>
		/// Creates a new instance of <c>CivilVersionNumber</c> populated with the specified values.
		/// </summary>
		/// <param name="major">The major version number for the new instance.</param>
		/// <param name="minor">The minor version number for the new instance.</param>
		public CivilVersionNumber(int major, int minor)
		{
			// Only the version pair is stored; no range check runs, so negative or arbitrary
			// values are kept exactly as given.
			m_major = major;
			m_minor = minor;
		}

		/// <summary>
		/// Gets or Sets the major version number of the <see cref="CivilApplication"/>.
		/// </summary>
		public int Major
		{
			get { return m_major; }
			set { m_major = value; }
		}

		/// <summary>
		/// Gets or Sets the minor version number of the <see cref="CivilApplication"/>.
		/// </summary>
		public int Minor
		{
			get { return m_minor; }
			set { m_minor = value; }
		}

		/// <summary>
		/// Gets an <c>CivilVersionNumber</c> that has both a major and a minor version number of 0 (zero).
		/// </summary>
		/// <returns>An <c>CivilVersionNumber</c> that has both a major and a minor version number of 0 (zero).
		/// </returns>
		public static CivilVersionNumber Empty
		{
			// A new value is built on every read. Because Equals compares fields, two reads of
			// Empty still compare equal.
			get { return new CivilVersionNumber(0,0); }
		}

		/// <summary>
		/// Gets the current Civil User Interface version number.
		/// </summary>
		/// <returns>An <c>CivilVersionNumber</c> that has the current Civil User Interface version numbers.</returns>
		public static CivilVersionNumber Current
		{
			// Current is the fixed pair 3.0 that IsOlderThanCurrent and IsNewerThanCurrent compare
			// against. Changing it shifts the result of every such check.
			get { return new CivilVersionNumber(3,0); }
		}

		/// <summary>Determines whether the given object is equal with this instance.</summary>
		/// <param name="obj">The object to compare this instance with.</param>
		/// <returns>True if the given object is equal with the instance.</returns>
		public override bool Equals(object obj)
		{
			// A boxed value of any other type, or null, is never equal. Only a boxed
			// CivilVersionNumber reaches the field comparison.
			if (!(obj is CivilVersionNumber))
				return false;
			CivilVersionNumber other = (CivilVersionNumber)obj;
			// Equality is by value: 3.0 equals any other 3.0 instance, whichever way it was
			// created.
			return (other.Major == this.Major) && (other.Minor == this.Minor);
		}

		/// <summary>
		/// Determines whether the given CivilVersionNumber is an older version than this instance of <see cref="CivilVersionNumber"/>.
		/// </summary>
		/// <param name="other">The <see cref="CivilVersionNumber"/> to check.</param>
		/// <returns>True if the given <see cref="CivilVersionNumber"/> is an older Version than this instance of <see cref="CivilVersionNumber"/>; otherwise, False.</returns>
		public bool IsOlderThan(CivilVersionNumber other)
		{
			// Major decides first and Minor only breaks a tie. For example, 2.9 is older than 3.0,
			// and 3.0 is older than 3.1.
			return this.Major < other.Major || (this.Major == other.Major && this.Minor < other.Minor);
		}

		/// <summary>
		/// Determines whether the given CivilVersionNumber is an older version than current version of <see cref="CivilApplication"/>.
		/// </summary>
		/// <returns>True if the given <see cref="CivilVersionNumber"/> is an older Version than current version of <see cref="CivilApplication"/>; otherwise, False.</returns>
		public bool IsOlderThanCurrent()
		{
			// This is true when this instance is below 3.0, for example 2.5 or 1.0. Empty (0.0) is
			// also older.
			return IsOlderThan(CivilVersionNumber.Current);
		}

		/// <summary>
		/// Determines whether the given CivilVersionNumber is a newer version than this instance of <see cref="CivilVersionNumber"/>.
		/// </summary>
		/// <param name="other">The <see cref="CivilVersionNumber"/> to check.</param>
		/// <returns>True if the given <see cref="CivilVersionNumber"/> is a newer Version than this instance of <see cref="CivilVersionNumber"/>; otherwise, False.</returns>
		public bool IsNewerThan(CivilVersionNumber other)
		{
			// This mirrors IsOlderThan. For example, 3.1 and 4.0 are newer than 3.0, and 3.0 is
			// neither older nor newer than itself.
			return this.Major > other.Major || (this.Major == other.Major && this.Minor > other.Minor);
		}

		/// <summary>
		/// Determines whether the given CivilVersionNumber is a newer version than current version of <see cref="CivilApplication"/>.
		/// </summary>
		/// <returns>True if the given <see cref="CivilVersionNumber"/> is a newer Version than current version of <see cref="CivilApplication"/>; otherwise, False.</returns>
		public bool IsNewerThanCurrent()
		{
			return IsNewerThan(CivilVersionNumber.Current);
		}

		/// <summary>
		/// Returns a hash code for this instance. It is suitable for use in hashing algorithms and data structures like a hash table.
		/// </summary>
		/// <returns>A hash code for this instance.</returns>
		public override int GetHashCode()
		{
			// Equal versions always get equal codes, as Equals requires. Different versions can
			// collide, for example 1.2 and 2.1 both give 6, and 0.5 and 5.0 both give 6.
			return (m_major + 1) * (m_minor + 1);
		}

		#region Private Members

		private int m_major;
		private int m_minor;
		#endregion
	};

	/// <summary>
	/// Specifies the entity type of the reference element scheme.
	/// </summary>
	public sealed class ReferenceType
	{
		#region Private Members

		private ReferenceEntityType m_entityType;
		private ReferenceKind m_kind;

		private static ReferenceType m_none;

		private static ReferenceType m_primaryPoint;
		private static ReferenceType m_primaryElement;
		private static ReferenceType m_primaryPointAndElement;

		private static ReferenceType m_secondaryPoint;
		private static ReferenceType m_secondaryElement;
		private static ReferenceType m_secondaryPointAndElement;

		private static ReferenceType m_zPoint;
		private static ReferenceType m_zElement;
		#endregion

		/// <summary>
		/// Initializes a new instance of the ReferenceType class using the specified kind and entity type.
		/// </summary>
		/// <param name="entityType">A <see cref="ReferenceEntityType"/> value specifying the entity type of the reference element scheme.</param>
		/// <param name="kind">A <see cref="ReferenceKind"/> value specifying the kind of the reference element scheme.</param>
		private ReferenceType(ReferenceEntityType entityType, ReferenceKind kind)
		{
			m_entityType = entityType;
			m_kind = kind;
		}

		/// <summary>
		/// Gets the reference element scheme entity type.
		/// </summary>
		public ReferenceEntityType EntityType
		{
			get { return m_entityType; }
		}

		/// <summary>
		/// Gets the reference element scheme kind
		/// </summary>
		public ReferenceKind Kind
		{
			get { return m_kind; }
		}

		/// <summary>
		/// Gets the <see cref="ReferenceType"/> kind name.
		/// </summary>
		/// <returns>The <see cref="ReferenceType"/> kind name.</returns>
		public override string ToString()
		{
			// The output format is Kind_EntityType, for example Primary_Point. FromString relies
			// on this order and on the single underscore separator.
			return m_kind.ToString()+"_"+m_entityType.ToString();
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.None"/>,entityType=<see cref="ReferenceEntityType.None"/>
		/// </summary>
		public static ReferenceType None
		{
			get
			{
				// Each named instance is created on first read and then reused. The check is not
				// locked, so two threads reading at the same moment could each build an instance.
				if ( null == m_none )
				{
					// Because the instances are reused, code can compare them with ==, which is
					// reference equality since the class does not overload it.
					// GetSnapConstraintsType depends on this.
					m_none = new ReferenceType(ReferenceEntityType.None, ReferenceKind.None);
				}
				return m_none;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Primary"/>,entityType=<see cref="ReferenceEntityType.Point"/>
		/// </summary>
		public static ReferenceType PrimaryPoint
		{
			get
			{
				if ( null == m_primaryPoint )
				{
					m_primaryPoint = new ReferenceType(ReferenceEntityType.Point, ReferenceKind.Primary);
				}
				return m_primaryPoint;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Primary"/>,entityType=<see cref="ReferenceEntityType.Element"/>
		/// </summary>
		public static ReferenceType PrimaryElement
		{
			get
			{
				if ( null == m_primaryElement )
				{
					m_primaryElement = new ReferenceType(ReferenceEntityType.Element, ReferenceKind.Primary);
				}
				return m_primaryElement;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Primary"/>,entityType=<see cref="ReferenceEntityType.PointAndElement"/>
		/// </summary>
		public static ReferenceType PrimaryPointAndElement
		{
			get
			{
				if ( null == m_primaryPointAndElement )
				{
					m_primaryPointAndElement = new ReferenceType(ReferenceEntityType.PointAndElement, ReferenceKind.Primary);
				}
				return m_primaryPointAndElement;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Secondary"/>,entityType=<see cref="ReferenceEntityType.Point"/>
		/// </summary>
		public static ReferenceType SecondaryPoint
		{
			get
			{
				if ( null == m_secondaryPoint )
				{
					m_secondaryPoint = new ReferenceType(ReferenceEntityType.Point, ReferenceKind.Secondary);
				}
				return m_secondaryPoint;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Secondary"/>,entityType=<see cref="ReferenceEntityType.Element"/>
		/// </summary>
		public static ReferenceType SecondaryElement
		{
			get
			{
				if ( null == m_secondaryElement )
				{
					m_secondaryElement = new ReferenceType(ReferenceEntityType.Element, ReferenceKind.Secondary);
				}
				return m_secondaryElement;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Secondary"/>,entityType=<see cref="ReferenceEntityType.PointAndElement"/>
		/// </summary>
		public static ReferenceType SecondaryPointAndElement
		{
			get
			{
				if ( null == m_secondaryPointAndElement )
				{
					m_secondaryPointAndElement = new ReferenceType(ReferenceEntityType.PointAndElement, ReferenceKind.Secondary);
				}
				return m_secondaryPointAndElement;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Z"/>,entityType=<see cref="ReferenceEntityType.Point"/>
		/// </summary>
		public static ReferenceType ZPoint
		{
			get
			{
				if ( null == m_zPoint )
				{
					m_zPoint = new ReferenceType(ReferenceEntityType.Point, ReferenceKind.Z);
				}
				return m_zPoint;
			}
		}

		/// <summary>
		/// Gets the singleton instance of the <see cref="ReferenceType"/> with kind=<see cref="ReferenceKind.Z"/>,entityType=<see cref="ReferenceEntityType.Element"/>
		/// </summary>
		public static ReferenceType ZElement
		{
			get
			{
				if ( null == m_zElement )
				{
					m_zElement = new ReferenceType(ReferenceEntityType.Element, ReferenceKind.Z);
				}
				return m_zElement;
			}
		}

		/// <summary>
		/// Converts the specified string to a ReferenceType.
		/// </summary>
		/// <param name="name">A string containing a reference type name.</param>
		/// <returns>A ReferenceType that has the same name as the given string.</returns>
		public static ReferenceType FromString(string name)
		{
			// The string is split at the first underscore only, into at most two parts. Any
			// further underscores stay in the second part, which Enum.Parse then has to accept.
			string[] str = name.Split("_".ToCharArray(), 2);
			if (2 == str.Length)
			{
				// Enum.Parse is case-sensitive here and throws ArgumentException on an unknown
				// name. A null name throws before this line, when Split is called.
				ReferenceKind rKind = (ReferenceKind)Enum.Parse(typeof(ReferenceKind), str[0]);
				ReferenceEntityType rEntityType = (ReferenceEntityType)Enum.Parse(typeof(ReferenceEntityType), str[1]);
				// A new instance is returned, not the shared one, so the result does not compare
				// == with ReferenceType.PrimaryPoint and the other named properties even when the
				// fields match.
				return new ReferenceType(rEntityType, rKind);
			}
			// A name with no underscore returns null rather than throwing.
			return null;
		}

	}

	/// <summary>
	/// Represents an ordinate type and reference element scheme <see cref="ReferenceType"/> of a constraint (<see cref="ConstraintInfo"/>).
	/// </summary>
	public sealed class ConstraintType
	{
		#region Private Members

		private OrdinateType m_ordinateType;
		private ReferenceType m_referenceType;

		private static ConstraintType s_x;
		private static ConstraintType s_y;
		private static ConstraintType s_distance;
		private static ConstraintType s_direction;
		private static ConstraintType s_distanceSecondary;
		private static ConstraintType s_directionSecondary;

		private static ConstraintType s_dX;
		private static ConstraintType s_dY;
		private static ConstraintType s_dXSecondary;
		private static ConstraintType s_dYSecondary;

		private static ConstraintType s_station;
		private static ConstraintType s_offset;
		private static ConstraintType s_stationSecondary;
		private static ConstraintType s_offsetSecondary;

		private static ConstraintType s_dStation;
		private static ConstraintType s_dOffset;
		private static ConstraintType s_dStationSecondary;
		private static ConstraintType s_dOffsetSecondary;

		private static ConstraintType s_z;
		private static ConstraintType s_dZ;
		private static ConstraintType s_profileOffset;
		private static ConstraintType s_slope;
		#endregion

		/// <summary>
		/// Initializes a new instance of the ReferenceType class using the specified kind and entity type.
		/// </summary>
		/// <param name="ordinateType">A <see cref="OrdinateType"/> value specifying the ordinate type of the constraint.</param>
		/// <param name="referenceType">A <see cref="ReferenceType"/> value specifying the reference element scheme of the constraint.</param>
		private ConstraintType(OrdinateType ordinateType, ReferenceType referenceType)
		{
		  // Neither argument is checked. The named properties always pass a non-null
		  // ReferenceType, but FromString can pass null.
		  m_ordinateType = ordinateType;
		  m_referenceType = referenceType;
		}

		/// <summary>
		/// Gets the constraint ordinate type.
		/// </summary>
		public OrdinateType OrdinateType
		{
		  get { return m_ordinateType; }
		}

		/// <summary>
		/// Gets the constraint reference element scheme.
		/// </summary>
		public ReferenceType ReferenceType
		{
		  get { return m_referenceType; }
		}

		/// <summary>
		/// Gets a value that indicates if a <see cref="ConstraintInfo"/> <c>ConstraintType</c> is a Z constraint 
		/// used to obtain Z coordinate values of a snap point.
		/// </summary>
		public bool IsZConstraint
		{
		  get
		  {
			// A constraint counts as a Z constraint through either its ordinate or its reference
			// kind. Z has kind None, while DeltaZ, Slope and ProfileOffset have kind Z. This
			// throws if ReferenceType is null.
			return ( OrdinateType == OrdinateType.Z || ReferenceType.Kind == ReferenceKind.Z );
		  }
		}
		/// <summary>
		/// Gets the <c>ConstraintType</c> name.
		/// </summary>
		/// <returns>The <see cref="ConstraintType"/> name.</returns>
		public override string ToString()
		{
		  // The output format is Ordinate_Kind_EntityType, for example Station_Primary_Element.
		  // FromString splits off only the first part, so that the ReferenceType part keeps its
		  // own underscore.
		  return m_ordinateType.ToString()+"_"+m_referenceType.ToString();
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.X"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.None"/>.
		/// Use this ConstraintType to obtain the X value of the snap location.
		/// </summary>
		public static ConstraintType X
		{
		  get
		  {
			if ( null == s_x )
			{
			  // Building this instance also builds ReferenceType.None on first use, through that
			  // property's own lazy getter.
			  s_x = new ConstraintType(OrdinateType.X, ReferenceType.None);
			}
			return s_x;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Y"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.None"/>.
		/// Use this ConstraintType to obtain the Y value of the snap location.
		/// </summary>
		public static ConstraintType Y
		{
		  get
		  {
			if ( null == s_y )
			{
			  s_y = new ConstraintType(OrdinateType.Y, ReferenceType.None);
			}
			return s_y;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dX"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryPoint"/>.
		/// Use this ConstraintType to obtain a DeltaX value relative to the a reference point selected by the user.
		/// The Primary point reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary point reference.
		/// </summary>
		public static ConstraintType DeltaX
		{
		  get
		  {
			if ( null == s_dX )
			{
			  s_dX = new ConstraintType(OrdinateType.dX, ReferenceType.PrimaryPoint);
			}
			return s_dX;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dY"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryPoint"/>.
		/// Use this ConstraintType to obtain a DeltaY value relative to the the reference point selected by the user.
		/// The Primary point reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary point reference.
		/// </summary>
		public static ConstraintType DeltaY
		{
		  get
		  {
			if ( null == s_dY )
			{
			  s_dY = new ConstraintType(OrdinateType.dY, ReferenceType.PrimaryPoint);
			}
			return s_dY;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Distance"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryPoint"/>.
		/// Use this ConstraintType to obtain a Distance value relative to the reference point selected by the user.
		/// The Primary point reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary point reference.
		/// </summary>
		public static ConstraintType Distance
		{
		  get
		  {
			if ( null == s_distance )
			{
			  s_distance = new ConstraintType(OrdinateType.Distance, ReferenceType.PrimaryPoint);
			}
			return s_distance;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Direction"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryPoint"/>.
		/// Use this ConstraintType to obtain a Direction value relative to the a reference point selected by the user.
		/// The Primary point reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary point reference.
		/// </summary>
		public static ConstraintType Direction
		{
		  get
		  {
			if ( null == s_direction )
			{
			  s_direction = new ConstraintType(OrdinateType.Direction, ReferenceType.PrimaryPoint);
			}
			return s_direction;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Station"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryElement"/>.
		/// Use this ConstraintType to obtain a Station value on the a reference element selected by the user.
		/// The Primary element reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary element reference.
		/// </summary>
		public static ConstraintType StationPrimary
		{
		  get
		  {
			if ( null == s_station )
			{
			  s_station = new ConstraintType(OrdinateType.Station, ReferenceType.PrimaryElement);
			}
			return s_station;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Offset"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryElement"/>.
		/// Use this ConstraintType to obtain an Offset value on the a reference element selected by the user.
		/// The Primary element reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary element reference.
		/// </summary>
		public static ConstraintType OffsetPrimary
		{
		  get
		  {
			if ( null == s_offset )
			{
			  s_offset = new ConstraintType(OrdinateType.Offset, ReferenceType.PrimaryElement);
			}
			return s_offset;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dStation"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryPointAndElement"/>.
		/// Use this ConstraintType to obtain a DeltaStation value relative to the the reference point on a reference element selected by the user.
		/// The Primary point and element reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary point and element reference.
		/// </summary>
		public static ConstraintType DeltaStationPrimary
		{
		  get
		  {
			if ( null == s_dStation )
			{
			  s_dStation = new ConstraintType(OrdinateType.dStation, ReferenceType.PrimaryPointAndElement);
			}
			return s_dStation;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dOffset"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.PrimaryPointAndElement"/>.
		/// Use this ConstraintType to obtain a DeltaOffset value relative to the a reference point on a reference element selected by the user.
		/// The Primary point and element reference is sensitive to the dynamics associated with locking a tool using a function key. 
		/// All further data points built using this constraint will be constrained on the dynamics of the primary point and element reference.
		/// </summary>
		public static ConstraintType DeltaOffsetPrimary
		{
		  get
		  {
			if ( null == s_dOffset )
			{
			  s_dOffset = new ConstraintType(OrdinateType.dOffset, ReferenceType.PrimaryPointAndElement);
			}
			return s_dOffset;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dX"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryPoint"/>.
		/// Use this ConstraintType to obtain a DeltaX value relative to the a reference point selected by the user.
		/// The Secondary point reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary point constraint will be constrained on the dynamics of the secondary point reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType DeltaXSecondary
		{
		  get
		  {
			if ( null == s_dXSecondary )
			{
			  s_dXSecondary = new ConstraintType(OrdinateType.dX, ReferenceType.SecondaryPoint);
			}
			return s_dXSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dY"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryPoint"/>.
		/// Use this ConstraintType to obtain a DeltaY value relative to the a reference point selected by the user.
		/// The Secondary point reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary point constraint will be constrained on the dynamics of the secondary point reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType DeltaYSecondary
		{
		  get
		  {
			if ( null == s_dYSecondary )
			{
			  s_dYSecondary = new ConstraintType(OrdinateType.dY, ReferenceType.SecondaryPoint);
			}
			return s_dYSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Distance"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryPoint"/>.
		/// Use this ConstraintType to obtain a Distance value relative to the a reference point selected by the user.
		/// The Secondary point reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary point constraint will be constrained on the dynamics of the secondary point reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType DistanceSecondary
		{
		  get
		  {
			if ( null == s_distanceSecondary )
			{
			  s_distanceSecondary = new ConstraintType(OrdinateType.Distance, ReferenceType.SecondaryPoint);
			}
			return s_distanceSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Direction"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryPoint"/>.
		/// Use this ConstraintType to obtain a Direction value relative to the a reference point selected by the user.
		/// The Secondary point reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary point constraint will be constrained on the dynamics of the secondary point reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType DirectionSecondary
		{
		  get
		  {
			if ( null == s_directionSecondary )
			{
			  s_directionSecondary = new ConstraintType(OrdinateType.Direction, ReferenceType.SecondaryPoint);
			}
			return s_directionSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Station"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryElement"/>.
		/// Use this ConstraintType to obtain a Station value on the a reference element selected by the user.
		/// The Secondary element reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary element constraint will be constrained on the dynamics of the secondary element reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType StationSecondary
		{
		  get
		  {
			if ( null == s_stationSecondary )
			{
			  s_stationSecondary = new ConstraintType(OrdinateType.Station, ReferenceType.SecondaryElement);
			}
			return s_stationSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Offset"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryElement"/>.
		/// Use this ConstraintType to obtain an Offset value on the a reference element selected by the user.
		/// The Secondary element reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary element constraint will be constrained on the dynamics of the secondary element reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType OffsetSecondary
		{
		  get
		  {
			if ( null == s_offsetSecondary )
			{
			  s_offsetSecondary = new ConstraintType(OrdinateType.Offset, ReferenceType.SecondaryElement);
			}
			return s_offsetSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dStation"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryPointAndElement"/>.
		/// Use this ConstraintType to obtain a DeltaStation value relative to the the reference point on a reference element selected by the user.
		/// The Secondary point and element reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary point and element constraint will be constrained on the dynamics of the primary point and element reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType DeltaStationSecondary
		{
		  get
		  {
			if ( null == s_dStationSecondary )
			{
			  s_dStationSecondary = new ConstraintType(OrdinateType.dStation, ReferenceType.SecondaryPointAndElement);
			}
			return s_dStationSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dOffset"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.SecondaryPointAndElement"/>.
		/// Use this ConstraintType to obtain a DeltaOffset value relative to the a reference point on a reference element selected by the user.
		/// The Secondary point and element reference is sensitive to the dynamics associated with the <i>Dynamic Planar Snap Lock</i> function but not effected by locking a tool with a function key. 
		/// All further data points built using this constraint or a primary point and element constraint will be constrained on the dynamics of the secondary point and element reference but the <i>Dynamic Planar Snap Lock</i> function.
		/// </summary>
		public static ConstraintType DeltaOffsetSecondary
		{
		  get
		  {
			if ( null == s_dOffsetSecondary )
			{
			  s_dOffsetSecondary = new ConstraintType(OrdinateType.dOffset, ReferenceType.SecondaryPointAndElement);
			}
			return s_dOffsetSecondary;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Z"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.None"/>.
		/// Use this ConstraintType to obtain the Z value of the snap location.
		/// </summary>
		public static ConstraintType Z
		{
		  get
		  {
			if ( null == s_z )
			{
			  s_z = new ConstraintType(OrdinateType.Z, ReferenceType.None);
			}
			return s_z;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.dZ"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.ZPoint"/>.
		/// Use this ConstraintType to obtain a DeltaZ value relative to the the reference point selected by the user.
		/// The Z point reference is insensitive to the dynamics associated with both <i>Dynamic Planar Snap Lock</i> function and locking a tool with a function key. 
		/// A further data point built using the constraint will always be constrained on the dynamics of the Z point reference.
		/// </summary>
		public static ConstraintType DeltaZ
		{
		  get
		  {
			if ( null == s_dZ )
			{
			  s_dZ = new ConstraintType(OrdinateType.dZ, ReferenceType.ZPoint);
			}
			return s_dZ;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.ProfileOffset"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.ZElement"/>.
		/// Use this ConstraintType to obtain a ProfileOffset value on the a reference element selected by the user.
		/// The Z element reference is insensitive to the dynamics associated with both <i>Dynamic Planar Snap Lock</i> function and locking a tool with a function key. 
		/// A further data profile point built using the constraint will always be constrained on the dynamics of the Z element reference.
		/// Currently, this constraint type is not used for snapping by Civil.
		/// </summary>
		public static ConstraintType ProfileOffset
		{
		  get
		  {
			if ( null == s_profileOffset )
			{
			  s_profileOffset = new ConstraintType(OrdinateType.ProfileOffset, ReferenceType.ZElement);
			}
			return s_profileOffset;
		  }
		}
		/// <summary>
		/// Gets the singleton instance of the <see cref="ConstraintType"/> with OrdinateType=<see cref="Bentley.Civil.CadSystem.OrdinateType.Slope"/> and ReferenceType=<see cref="Bentley.Civil.CadSystem.ReferenceType.ZPoint"/>.
		/// Use this ConstraintType to obtain a Slope value of a elevation on the reference elevationselected by the user.
		/// The Z element reference is insensitive to the dynamics associated with both <i>Dynamic Planar Snap Lock</i> function and locking a tool with a function key. 
		/// A further data profile point built using the constraint will always be constrained on the dynamics of the Z point reference.
		/// </summary>
		public static ConstraintType Slope
		{
		  get
		  {
			if ( null == s_slope )
			{
			  // Slope uses the ZPoint reference, not ZElement. GetSnapConstraintsType checks for
			  // exactly this pairing when it detects ProfileStationSlope.
			  s_slope = new ConstraintType(OrdinateType.Slope, ReferenceType.ZPoint);
			}
			return s_slope;
		  }
		}

		/// <summary>
		/// Converts the specified string to a ConstraintType.
		/// </summary>
		/// <param name="name">A string containing a constraint type name.</param>
		/// <returns>A ConstraintType that has the same name as the given string.</returns>
		public static ConstraintType FromString(string name)
		{
		  // For example, "Station_Primary_Element" splits into "Station" and "Primary_Element",
		  // and the second part is handed to ReferenceType.FromString.
		  string[] str = name.Split("_".ToCharArray(), 2);
		  if ( 2 == str.Length )
		  {
			OrdinateType oType = (OrdinateType)Enum.Parse(typeof(OrdinateType), str[0]);
			// If the second part has no underscore, this returns null. The constraint is then
			// built with a null ReferenceType, and it fails later when ToString or IsZConstraint
			// is called.
			ReferenceType rType = ReferenceType.FromString(str[1]);
			// The result is always a new instance, so it never compares == with the named
			// properties such as ConstraintType.X.
			return new ConstraintType(oType, rType);
		  }
		  return null;
		}
	}

	/// <summary>
	/// Represents information about a point used as a reference element.
	/// </summary>
	/// <remarks>
	/// A <c>PointReferenceInfo</c> only contains point reference information for a Civil Point.
	/// See <see cref="ConstraintInfo"/> and <see cref="SnapDescriptor"/> for more information 
	/// on Civil constraint based snapping.
	/// </remarks>
	public class PointReferenceInfo
	{
		private DPoint3d m_pointReference;
		private SnapDescriptor m_snapInfo;
		private ObjectKey m_referenceKey;


		/// <summary>
		/// Initializes a new instance of the <see cref="PointReferenceInfo"/> class using the specified point coordinates, snap information and object key.
		/// </summary>
		/// <param name="coordinates">A <see cref="DPoint3d"/> that specifies the point coordinates.</param>
		/// <param name="snapInfo">A <see cref="SnapDescriptor"/> that specifies the point snap information.</param>
		/// <param name="referenceKey">A <see cref="ObjectKey"/> that specifies the point object key.</param>
		/// <remarks>This object was designed to be usedALONG side the ConstraintInfo object, not instead of it.</remarks>
		public PointReferenceInfo(DPoint3d coordinates, SnapDescriptor snapInfo, ObjectKey referenceKey)
		{
			// The values are stored as given. The key can be null, and ConstraintInfo passes null
			// for point-and-element references.
			m_pointReference = coordinates;
			m_snapInfo = snapInfo;
			m_referenceKey = referenceKey;
		}
		/// <summary>
		/// Gets the point coordinates.
		/// </summary>
		public DPoint3d Coordinates
		{
			get { return m_pointReference; }
		}
		/// <summary>
		/// Gets the snap information.
		/// </summary>
		public SnapDescriptor SnapInfo
		{
			get { return m_snapInfo; }
		}
		/// <summary>
		/// Gets the object key information.
		/// </summary>
		public ObjectKey Key
		{
			get { return m_referenceKey; }
		}
	}

	/// <summary>
	/// Represents the information about a type of constraint on a reference element scheme used on a <see cref="SnapDescriptor"/>.
	/// </summary>
	/// <remarks>
	/// Some objects are able to determine the constraints of a snap. 
	/// These constraints represent a Civil based snap.  Each constraint contains the 
	/// ordinate value of the constraint, the reference object of the constraint, and the type of
	/// constraint that was snapped to.  See the documentation on <see cref="SnapDescriptor"/> for
	/// more information on how to obtain the ConstraintInfo from a snap.
	/// </remarks>
	public class ConstraintInfo
	{
		private ConstraintType m_constraintType;
		private double m_value;
		private ObjectKey m_elementReference;
		private PointReferenceInfo m_pointReference;
		private double m_originRotation;
		private SnapDescriptor m_snapDescriptor;
		/// <summary>
		/// Initializes a new instance of the <see cref="ConstraintInfo"/> class using the specified constraint type, 
		/// point reference element or element reference, ordinate values, and snap information.
		/// </summary>
		/// <param name="constraintType">A <see cref="ConstraintType"/> that specifies the constraint type.</param>
		/// <param name="referenceKey">A <see cref="ObjectKey"/> that specifies the element type snap object key.</param>
		/// <param name="coordinates">A <see cref="DPoint3d"/> that specifies both the point type snap coordinates.</param>
		/// <param name="snapInfo">A <see cref="SnapDescriptor"/> that specifies the point type snap snap information.</param>
		/// <param name="value">A <see cref="double"/> value that specifies the constraint ordinate value.</param>
		/// <param name="originRotation">A <see cref="double"/> value that specifies the rotation of the originating Snap point.</param>
		/// <param name="snapDescriptor">A <see cref="SnapDescriptor"/> that specifies the snap descriptor to which the constraint belongs.</param>
		public ConstraintInfo(ConstraintType constraintType, ObjectKey referenceKey, DPoint3d coordinates, SnapDescriptor snapInfo,
								double value, double originRotation, SnapDescriptor snapDescriptor)
		{
			m_constraintType = constraintType;
			// Which references are kept depends on the entity type of the reference scheme. The
			// arguments that do not apply are discarded. A null constraintType or ReferenceType
			// throws here.
			switch ( m_constraintType.ReferenceType.EntityType )
			{
				case ReferenceEntityType.Point:
					m_elementReference = null;
					// For a point reference, the key belongs to the point, so ElementReference
					// stays null.
					m_pointReference = new PointReferenceInfo(coordinates, snapInfo, referenceKey);
					break;
				case ReferenceEntityType.Element:
					m_elementReference = referenceKey;
					// For an element reference, coordinates and snapInfo are ignored, and
					// PointReference is null.
					m_pointReference = null;
					break;
				case ReferenceEntityType.PointAndElement:
					m_elementReference = referenceKey;
					// For point-and-element, the key goes to the element, and the point is stored
					// without a key.
					m_pointReference = new PointReferenceInfo(coordinates, snapInfo, null);
					break;
				default:
					// This branch covers ReferenceEntityType.None, used by X, Y and Z. It keeps
					// neither reference, only the value.
					m_elementReference = null;
					m_pointReference = null;
					break;
			}
			m_value = value;
			m_originRotation = originRotation;
			m_snapDescriptor = snapDescriptor;
		}
		/// <summary>
		/// Gets the <see cref="ConstraintType"/> for the constraint information.
		/// </summary>
		public ConstraintType ConstraintType
		{
			get { return m_constraintType; }
		}
		/// <summary>
		/// Gets the reference value for the constraint information. This value is civil mu at the design file's uor per mu scale factor.
		/// </summary>
		public double Value
		{
			get { return m_value; }
		}
		/// <summary>
		/// Gets the object key for the object referenced by the constraint.
		/// </summary>
		public ObjectKey ElementReference
		{
			get { return m_elementReference; }
		}
		/// <summary>
		/// Gets the PointReferenceInfo struct for the point referenced by the constraint.
		/// </summary>
		public PointReferenceInfo PointReference
		{
			get { return m_pointReference; }
		}
		/// <summary>
		/// Gets the rotation of the element that the value is associated with.
		/// </summary>
		public double OriginRotation
		{
			get { return m_originRotation; }
		}
		/// <summary>
		/// Gets the snap namesake of which this constraint is a part.
		/// </summary>
		public SnapDescriptor SnapDescriptor
		{
			get { return m_snapDescriptor; }
		}
	}

	/// <summary>
	/// Contains information about a change to the Model.
	/// </summary>
	public class ModelChangedEventArg
	{
		/// <summary>
		/// Specifies the possible changes to the model.
		/// </summary>
		public enum ChangeType
		{
			/// <summary>
			/// The Active Model has changed.
			/// </summary>
			Active,

			/// <summary>
			/// The Active Model is about to change.
			/// </summary>
			BeforeActive,

			/// <summary>
			/// An Object is about to be created.
			/// </summary>
			BeforeCreate,

			/// <summary>
			/// An Object is about to be deleted.
			/// </summary>
			BeforeDelete,

			/// <summary>
			/// An Object is about to rename.
			/// </summary>
			BeforeName,

			/// <summary>
			/// Object Properties are about to change on a model.
			/// </summary>
			BeforeProperties,

			/// <summary>
			/// Model settings are about to change.
			/// </summary>
			BeforeSettings,

			/// <summary>
			/// An Object is about to uncreate.
			/// </summary>
			BeforeUnCreate,

			/// <summary>
			/// An Object is about to undelete.
			/// </summary>
			BeforeUnDelete,

			/// <summary>
			/// An object was created.
			/// </summary>
			Create,

			/// <summary>
			/// An object was deleted.
			/// </summary>
			Delete,

			/// <summary>
			/// An object was renamed.
			/// </summary>
			Name,

			/// <summary>
			/// 3D annotation with automatic scale got propagated.
			/// </summary>
			PropagateAnnotationScale,

			/// <summary>
			/// Properties have changed on a model.
			/// </summary>
			Properties,

			/// <summary>
			/// Model settings have changed.
			/// </summary>
			Settings,

			/// <summary>
			/// An Object was uncreated.
			/// </summary>
			UnCreate,

			/// <summary>
			/// An Object was undeleted.
			/// </summary>
			UnDelete,
		};

		/// <summary>
		/// Initializes a new instance of the ModelChangedEventArg class.
		/// </summary>
		/// <param name="changeType">A <see cref="ChangeType"/> value specifying which part of the model changed or is about to change.</param>
		/// <param name="rootArgs">
		/// For model <see cref="ChangeType"/> events, a <see cref="ModelChangedEventArg"/>.
		/// For object <see cref="ChangeType"/> events, a <see cref="Bentley.Civil.CadSystem.ObjectChangedEventArg"/>.</param>
		/// <param name="isFriend">True if the event was caused by an object with a valid ObjectKey.</param>
		public ModelChangedEventArg(ModelChangedEventArg.ChangeType changeType, object rootArgs, bool isFriend)
		{
			// rootArgs is not type-checked. Its runtime type depends on whether the change is a
			// model change or an object change, so readers must test it before casting.
			m_changeType = changeType;
			m_rootArgs = rootArgs;
			m_isFriend = isFriend;
		}

		/// <summary>
		/// Gets the possible change to the Model.
		/// </summary>
		/// <returns>Returns a <see cref="ChangeType"/>.</returns>
		public ChangeType Change
		{
			get { return m_changeType; }
		}

		/// <summary>
		/// Gets the root arguments.
		/// </summary>
		public object RootArgs
		{
			get { return m_rootArgs; }
		}

		/// <summary>
		/// Gets whether the event was caused by an object with a valid ObjectKey.
		/// </summary>
		public bool IsFriend
		{
			get { return m_isFriend; }
		}

		private ChangeType		m_changeType;
		private object			m_rootArgs;
		private bool			m_isFriend;
	}

	/// <summary>
	/// Contains information about the file opening events.
	/// </summary>
	public class NewDesignFileEventArgs : EventArgs
	{
		/// <summary>
		/// Specifies the states for the opening a file events.
		/// </summary>
		public enum When
		{
			/// <summary>
			/// Generated before to closing the current design file.
			/// </summary>
			BeforeDesignFileClose = 0,

			/// <summary>
			/// Generated after opening the design file.
			/// </summary>
			AfterDesignFileOpen = 1,
		};

		/// <summary>
		/// Initializes a new instance of the <c>NewDesignFileEventArgs</c> class.
		/// </summary>
		/// <param name="when">A <see cref="When"/> value specifying when is the event
		/// being generated.</param>
		public NewDesignFileEventArgs(When when)
		{
			// No range check runs, so an int cast to When outside 0 and 1 is stored as given.
			m_when = when;
		}

		/// <summary>
		/// Gets a value indicating when the Opening a new design file event is being generated.
		/// </summary>
		public When WhenCode
		{
			get { return m_when; }
		}
		private When	m_when;
	}


    /// <summary>
	/// Represents a repository connection to a read/write repository.
	/// </summary>
	/// <remarks>All Create, Update and Delete operations on <see cref="Bentley.Civil.CadSystem.WorkingRepositoryConnection"/> 
	/// instance are committed to the underlying repository. Changes to old repository data-items destroy existing 
	/// <see cref="Bentley.Civil.Objects.ObjectKey">ObjectKeys</see>.</remarks>
    public abstract class WorkingRepositoryConnection : RepositoryConnection
    {
        /// <summary>
        /// Frees all resources associated with the Working Repository connection. 
        /// All changes on the working connection are discarded.
        /// </summary>
        public abstract void Logout();
    }

	/// <summary>
	/// Contains information about the ObjectSpace and ObjectSpaceChangeEvents.
	/// </summary>
	public class ObjectSpaceChangeEventsArgs : EventArgs
	{
		/// <summary>
		/// Specifies the changes being made to the ObjectSpace.
		/// </summary>
		public enum ChangeType
		{
			/// <summary>
			/// Generated when the ObjectSpace is set to <see cref="Bentley.Civil.Objects.IObjectSpace.IsActive"/>.
			/// </summary>
			Active,

			/// <summary>
			/// Generated before to disconnect file disconnecting a <see cref="Bentley.Civil.Design"/>.
			/// </summary>
			BeforeDisconnectModel,

			/// <summary>
			/// Generated before to disconnect file disconnecting an entire design file.
			/// </summary>
			BeforeDisconnectFile,

			/// <summary>
			/// Generated when <see cref="Bentley.Civil.Objects.IObjectSpace.RevertTransaction"/> is called.
			/// </summary>
			BeforeReload,

			/// <summary>
			/// Generated after the <see cref="Bentley.Civil.Objects.IObjectSpace"/> changes has been reverted.
			/// </summary>
			AfterReload,
		};

		/// <summary>
		/// Initializes a new instance of the <c>ObjectSpaceChangeEventsArgs</c> class.
		/// </summary>
		/// <param name="objectSpace">The <see cref="Bentley.Civil.Objects.IObjectSpace"/> 
		/// involved in the event.</param>
		/// <param name="changeType">A <see cref="ObjectSpaceChangeEventsArgs.ChangeType"/> value specifying which part of 
		/// the <see cref="Bentley.Civil.Objects.IObjectSpace"/> changed or is about to change.</param>
		public ObjectSpaceChangeEventsArgs(Bentley.Civil.Objects.IObjectSpace objectSpace, ChangeType changeType)
		{
			// Both values are stored unchecked, and objectSpace may be null.
			m_objectSpace = objectSpace;
			m_changeType = changeType;
		}

		/// <summary>
		/// Gets the <see cref="Bentley.Civil.Objects.IObjectSpace"/> associated with the event.
		/// </summary>
		public Bentley.Civil.Objects.IObjectSpace ObjectSpace
		{
			get { return m_objectSpace; }
		}

		/// <summary>
		/// Gets the possible changes being made to the <see cref="Bentley.Civil.Objects.IObjectSpace"/>.
		/// </summary>
		/// <returns>Returns a <see cref="ObjectSpaceChangeEventsArgs.ChangeType"/></returns>
		public ObjectSpaceChangeEventsArgs.ChangeType Change
		{
			get { return m_changeType; }
		}

		private ChangeType		m_changeType;
		private Bentley.Civil.Objects.IObjectSpace m_objectSpace;
	}
}
