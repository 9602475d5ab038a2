using System;
using System.Collections.Generic;
using Bentley.Civil.CadSystem;
using Bentley.Civil.Graphics;
using Bentley.Civil.Objects;
using Bentley.Geometry;
using Xunit;

namespace Civil.CadSystem.Tests
{
    public class CadSystemTests
    {
        // The caller's locate: finds the object lying at a test point, and counts new searches.
        class PointLocate : ILocateManager
        {
            public readonly Dictionary<DPoint3d, ObjectKey> Objects = new Dictionary<DPoint3d, ObjectKey> ();
            public int NewSearches;

            public IHitPath DoLocateHitPath (out string cantAcceptExplanation, bool newSearch, DPoint3d point, IViewport viewport)
            {
                NewSearches += newSearch ? 1 : 0;
                ObjectKey key;
                cantAcceptExplanation = Objects.TryGetValue (point, out key) ? null : "nothing here";
                return key == null ? null : SnapDescriptorFactory.GetSnapDescriptor (key, null, point, SnapType.None, 0, viewport, null).ElementHitPath;
            }
            public void SetCursor () { }
            public IDisplayPath CurrentPath { get { return null; } }
            public void ShowErrorExplanation (string cantAcceptReason) { }
            public void ClearLocate () { }
            public void SetPostLocateDelegate (LocateDelegate locateDelegate) { }
            public void InitLocate () { }
            public void SetNormal () { }
            public void SetAllowLocked () { }
            public void SetAllowLockedNoType () { }
            public void SetDisallowLockedNoType () { }
            public void SetAcceptedTypes (IEnumerable<Type> types) { }
            public void SetAcceptedTypes (IEnumerable<Type> types, bool acceptComplexComponents) { }
            public void SetAllowAllModels (bool allowAllModels) { }
            public bool IsUserLocateEnabled { get { return true; } }
            public bool CurrentToolInLocate { get { return false; } }
            public int LocateTolerance { get { return 0; } }
            public void SetLocateCircleDisplayCursor (bool show) { }
        }

        [Fact]
        public void SnapIsJournalledAndReplayedThroughTheCallersLocate ()
        {
            ObjectKey element = new ObjectKey (), other = new ObjectKey (), space = new ObjectKey ();
            DPoint3d point = new DPoint3d (1, 2, 0);
            SnapDescriptor snap = SnapDescriptorFactory.GetSnapDescriptor (element, other, point, SnapType.Nearest, 2, null, space);
            string journal = SnapDescriptorFactory.JournalCurrentSnapDescriptor (snap);
            Assert.Equal ("Nearest:2:1.000000,2.000000,0.000000:1.000000,2.000000,0.000000:1.000000,2.000000,0.000000", journal);

            PointLocate locate = new PointLocate ();
            locate.Objects[point] = element;
            SnapDescriptorFactory.CacheSnapDescriptorInfo (journal);
            SnapDescriptor replayed = SnapDescriptorFactory.CreateSnapDescriptorFromInfo (locate, null, space);
            Assert.Same (element, replayed.ElementObjectKey);
            Assert.Same (element, replayed.AuxiliaryElementObjectKey);
            Assert.Equal ((SnapType.Nearest, 2, point), (replayed.SnapMode, replayed.SnapDivisor, replayed.SnapPoint));
            Assert.Equal (1, locate.NewSearches);   // the same auxiliary test point continues the search
            Assert.Equal (ConstraintSnapType.MicroStationSnap, replayed.GetSnapConstraintsType (ModelType.Plan));

            // the auxiliary element is gone: no snap at all; an empty journal clears the cache
            SnapDescriptorFactory.CacheSnapDescriptorInfo ("Nearest:1:0,0,0:1,2,0:5,5,0");
            Assert.Null (SnapDescriptorFactory.CreateSnapDescriptorFromInfo (locate, null, space));
            SnapDescriptorFactory.CacheSnapDescriptorInfo ("");
            Assert.False (SnapDescriptorFactory.HasCachedSnap);
            Assert.Null (SnapDescriptorFactory.CreateSnapDescriptorFromInfo (locate, null, space));
        }

        [Fact]
        public void ConstraintSnapsAreJournalledAndClassified ()
        {
            DPoint3d origin = new DPoint3d (10, 20, 0);
            SnapDescriptor pointSnap = SnapDescriptorFactory.GetSnapDescriptor (new ObjectKey (), null, origin, SnapType.Center, 1, null, null);
            ConstraintInfo[] distanceAndDirection =
            {
                new ConstraintInfo (ConstraintType.Distance, null, origin, pointSnap, 5, 0, null),
                new ConstraintInfo (ConstraintType.Direction, null, origin, pointSnap, 0.5, 0, null),
            };
            SnapDescriptor snap = SnapDescriptorFactory.GetAccuDrawSnapDescriptor (new DPoint3d (15, 20, 0), SnapType.None, distanceAndDirection, null, null);
            Assert.Equal ("", SnapDescriptorFactory.JournalCurrentSnapDescriptor (snap));
            // each point constraint carries its point snap's own journal (five fields, both test points at the origin)
            string nested = "Center:1:10.000000,20.000000,0.000000:10.000000,20.000000,0.000000:10.000000,20.000000,0.000000";
            Assert.Equal ("2:Distance_Primary_Point:5:" + nested + ":Direction_Primary_Point:0.5:" + nested,
                SnapDescriptorFactory.JournalCurrentAccuDrawSnapDescriptor (snap));
            Assert.Equal (ConstraintSnapType.OnePoint, snap.GetSnapConstraintsType (ModelType.Plan));
            Assert.Equal (ConstraintSnapType.NoSnap, snap.GetSnapConstraintsType (ModelType.CrossSection));

            ConstraintInfo[] profile =
            {
                new ConstraintInfo (ConstraintType.StationPrimary, new ObjectKey (), origin, null, 100, 0, null),
                new ConstraintInfo (ConstraintType.OffsetPrimary, new ObjectKey (), origin, null, 0, 0, null),
                new ConstraintInfo (ConstraintType.Slope, null, origin, pointSnap, 0.02, 0, null),
            };
            SnapDescriptor profileSnap = SnapDescriptorFactory.GetAccuDrawSnapDescriptor (origin, SnapType.None, profile, null, null);
            Assert.Equal (ConstraintSnapType.ProfileStationSlope, profileSnap.GetSnapConstraintsType (ModelType.LongSection));
            Assert.Null (profile[0].PointReference);
            Assert.Null (profile[2].ElementReference);
        }

        [Fact]
        public void ConstraintTypesRoundTripThroughTheirNames ()
        {
            ConstraintType station = ConstraintType.FromString (ConstraintType.DeltaStationSecondary.ToString ());
            Assert.Equal ("dStation_Secondary_PointAndElement", station.ToString ());
            Assert.Equal (ReferenceEntityType.PointAndElement, station.ReferenceType.EntityType);
            Assert.NotSame (ConstraintType.DeltaStationSecondary, station);
            Assert.True (ConstraintType.Z.IsZConstraint);
            Assert.True (ConstraintType.FromString ("Slope_Z_Point").IsZConstraint);
            Assert.False (ConstraintType.X.IsZConstraint);
            Assert.Same (ReferenceType.ZElement, ConstraintType.ProfileOffset.ReferenceType);
            Assert.Null (ReferenceType.FromString ("Primary"));
            Assert.Throws<ArgumentException> (() => ConstraintType.FromString ("Height_Primary_Point"));
        }

        [Fact]
        public void VersionsCompareByMajorThenMinor ()
        {
            Assert.Equal (new CivilVersionNumber (3, 0), CivilVersionNumber.Current);
            Assert.True (new CivilVersionNumber (2, 9).IsOlderThanCurrent ());
            Assert.True (new CivilVersionNumber (3, 1).IsNewerThanCurrent ());
            Assert.False (CivilVersionNumber.Current.IsNewerThan (new CivilVersionNumber (3, 0)));
            Assert.True (CivilVersionNumber.Empty.IsOlderThan (new CivilVersionNumber (0, 1)));
            Assert.False (CivilVersionNumber.Current.Equals ("3.0"));
            Assert.Equal (new CivilVersionNumber (1, 2).GetHashCode (), new CivilVersionNumber (2, 1).GetHashCode ());
        }
    }
}
