using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;

using SysaNix;
using TortaTix.BasicObjects;
using TortaTix.Point;
using TortaTix.Roads;
using TortaTix.Roads.HorizontalAlignment;

using CPEngineControl;
using CPEngineControl.Drawable;
using CPGraphic.Layer;
using CPGraphic.Style;
using TortaTix;
using TortaTix.General;


namespace CPGraphic.GraphObject {
/// <summary>
/// Graph object stakeout
/// </summary>
	public class CPGraphStakeout : CPExtendedGraphObject {
		#region Properties

		/// <summary>
		/// Stakeout name
		/// </summary>
		public string Name {
			// With no stakeout held, name and description read as empty strings and writes to them
			// are dropped.
			get { return Stakeout != null ? Stakeout.Name : string.Empty; }
			set { if(Stakeout != null) {
					Stakeout.Name = value;
				}
			}
		}

		/// <summary>
		/// Stakeout description
		/// </summary>
		public string Description {
			get { return Stakeout != null ? Stakeout.Description : string.Empty; }
			set { if(Stakeout != null) {
					Stakeout.Description = value;
				}
			}
		}
		
		/// <summary>
		/// Stakeout used in the graph object
		/// </summary>
		CPStakeout Stakeout {
			get;
			set;
		}

		/// <summary>
		/// Stakeout step
		/// </summary>
		public double StakeoutStep {
			// This is zero when no stakeout is held.
			get { return Stakeout != null ?  Stakeout.StakeoutInterval : 0; }
		}

		#endregion

		#region Constructors
		///<summary>
		///Constructor Stakeout
		/// </summary>
		/// <param name="layer">Layer</param>
		/// <param name="style">Style</param>
		/// <param name="stakeout">Stakeout</param>
		/// <param name="bAddToLayer">Add to layer</param>
		public CPGraphStakeout(
			CPLayer layer = null,
			CPStyle style = null,
			CPStakeout stakeout = null,
			bool bAddToLayer = true)
			: base(layer, style, GraphType.Stakeout, bAddToLayer) {
			// The stakeout passed in is kept as a reference and not copied, unlike in the copy
			// constructor.
			Stakeout = stakeout;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		/// <param name="stakeOut">Graph stakeout</param>
		public CPGraphStakeout(
			CPGraphStakeout stakeOut
		)
			: base(stakeOut) {
				// The copy constructor wraps a new CPStakeout built from the source, so the two
				// objects keep separate stakeout data.
				Stakeout = new CPStakeout(stakeOut.Stakeout, null);
		}
		#endregion

		#region Methods

		/// <summary>
		/// Calculates the stakeout in azimuth bases and populates the collection of drawing elements
		/// </summary>
		/// <param name="collection">Collection of drawing objects</param>
		/// <returns>Return status</returns>
		public CPStatus CalculateStakeOutsAzimuthPoints(CPDrawableCollection collection) {
			return CalculateStakeOutsAzimuthPoints(collection, null);
		}
		
		/// <summary>
		/// Calculates the stakeout in azimuth bases and populates the collection of drawing elements
		/// </summary>
		/// <param name="collection">Collection of drawing objects</param>
		/// <param name="options">General filter</param>
		/// <returns>Return status</returns>
		public CPStatus CalculateStakeOutsAzimuthPoints(CPDrawableCollection collection, CPObjectFilter options) {
			return CPStatus.Missing_implementation;
		}

		/// <summary>
		/// Calculates the stakeout points and populated a collection of drawing elements
		/// </summary>
		/// <param name="collection">Collection of drawing objects</param>
		/// <returns>Return status</returns>
		public CPStatus CalculateStakeOutsPoints(CPDrawableCollection collection) {
			return CalculateStakeOutsPoints(collection, null);
		}

		/// <summary>
		/// Calculates the stakeout points and populated a collection of drawing elements
		/// </summary>
		/// <param name="collection">Collection of drawing objects</param>
		/// <param name="options">General filter</param>
		/// <returns>Return status</returns>
		public CPStatus CalculateStakeOutsPoints(CPDrawableCollection collection, CPObjectFilter options) {
			return CPStatus.Missing_implementation;
		}

		/// <summary>
		/// Add a point to collection
		/// </summary>
		/// <param name="collection">Collection of drawing objects</param>
		/// <param name="point">Point to add</param>
		protected void AddPointToCollection(CPDrawableCollection collection, CPPoint3D point) {
			collection.AddDrawablePoint(point.X, point.Y, point.Z);
		}

		/// <summary>
		/// Calculates the collection of drawing objects
		/// </summary>
		/// <param name="filter">General Filter</param>
		/// <param name="isLink">Is link</param>
		/// <returns>Collection of drawing objects</returns>
		public override CPDrawableCollection PopulateDrawableCollection(CPObjectFilter filter, bool isLink) {
			// Nothing is drawn; the collection is only emptied.
			DrawableCollection.Clear();
			return DrawableCollection;
		}

		#endregion

		#region Load/Save - Serialization

		/// <summary>
		/// Charge of data of the document
		/// </summary>
		/// <param name="binStream">Stream to the file</param>
		public override void SerializeIn(BinaryReader binStream) {
			base.SerializeIn(binStream);
			if(Version == 1) {
				// Name and description are read only for version 1. With no stakeout held, the
				// values are read from the stream and then dropped.
				Name = binStream.ReadString();
				Description = binStream.ReadString();
			}
		}

		/// <summary>
		/// Save the data of the document
		/// </summary>
		/// <param name="binStream">Stream to the file</param>
		public override void SerializeOut(BinaryWriter binStream) {
			base.SerializeOut(binStream);
			// An empty string is written when there is no stakeout, so the layout stays the same
			// for a later read.
			binStream.Write(Name);
			binStream.Write(Description);
		}
		#endregion
	}
}
