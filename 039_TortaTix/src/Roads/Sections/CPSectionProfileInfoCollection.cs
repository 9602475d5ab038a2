/*
 * Keeps a list of section profile infos and answers lookups over it. Each Get and CheckIfExists
 * method walks Infos in order and stops at the first entry that matches, returning Guid.Empty,
 * null, ProfileType.Undefined or false when nothing does. AddInfo checks for conflicts before
 * appending, so a list built only through it holds at most one NaturalTerrain and one Project
 * entry, measurement numbers that differ, and generic or geological names that differ ignoring
 * case. Infos is a public settable list, so entries added to it directly bypass those checks.
 * SerializeOut writes the count and then each info, and SerializeIn reads them back in that order.
 */
using SysaNix;
using System;
using System.Collections.Generic;
using System.IO;

namespace TortaTix.Roads.Sections {

    public class CPSectionProfileInfoCollection : CPObject {

        /// <summary>
        /// Every lookup returns the first match, so the order of this list decides which entry wins
        /// when several qualify.
        /// </summary>
        public List<CPSectionProfileInfo> Infos { get; set; }

        public CPSectionProfileInfoCollection()
            : base(ObjectType.Undefined, 1) {
            Infos = new List<CPSectionProfileInfo>();
        }

        /// <summary>
        /// Copies the list but not its entries: both collections then hold the same info objects,
        /// so editing an info through one is seen by the other, while adding or removing entries is
        /// not.
        /// </summary>
        public CPSectionProfileInfoCollection(CPSectionProfileInfoCollection infoCollection)
            : base(infoCollection) {
            Infos = new List<CPSectionProfileInfo>(infoCollection.Infos);
        }

        /// <summary>
        /// Get the first profile guid found with the type.
        /// </summary>
        /// <param name="type">The profile type.</param>
        public Guid GetProfileGuid(ProfileType type) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == type) {
                    return item.Guid;
                }

            return Guid.Empty;
        }

        /// <summary>
        /// Name matching here uses String.CompareTo, a culture-sensitive and case-sensitive
        /// comparison, and throws if a generic entry's Name is null.
        /// </summary>
        public Guid GetGenericProfileGuid(string name) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.Generic) {
                    if (item.Name.CompareTo(name) == 0) {
                        return item.Guid;
                    }
                }

            return Guid.Empty;
        }

        /// <summary>
        /// Measurement entries are keyed by MeasurementNumber, e.g. number 3 finds only an entry
        /// whose MeasurementNumber is 3, whatever its name.
        /// </summary>
        public Guid GetMeasurementProfileGuid(int number) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.Measurement) {
                    if (item.MeasurementNumber == number) {
                        return item.Guid;
                    }
                }

            return Guid.Empty;
        }

        public Guid GetMeasurementProfileGuid(string name) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.Measurement && item.Name.CompareTo(name) == 0)
                {
                    return item.Guid;
                }

            return Guid.Empty;
        }

        /// <summary>
        /// AddInfo does not check categories, so several geological entries may share one and the
        /// first in list order is returned.
        /// </summary>
        public Guid GetGeologicalProfileGuid(GeologicalCategory category) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.GeologicalLevel && item.Category == category)
                {
                    return item.Guid;
                }

            return Guid.Empty;
        }

        public Guid GetGeologicalProfileGuid(string name) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.GeologicalLevel && item.Name.CompareTo(name) == 0)
                {
                    return item.Guid;
                }

            return Guid.Empty;
        }

        /// <summary>
        /// Get the first profile info found with the type.
        /// </summary>
        /// <param name="type">The profile type.</param>
        public CPSectionProfileInfo GetProfileInfo(ProfileType type) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == type) {
                    return item;
                }

            return null;
        }

        /// <summary>
        /// Matches on Guid alone, whatever the type; if two entries share a Guid the earlier one is
        /// returned.
        /// </summary>
        public CPSectionProfileInfo GetProfileInfo(Guid guid) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Guid == guid) {
                    return item;
                }

            return null;
        }

        /// <summary>
        /// Uses ==, an ordinal comparison that does not throw on a null Name, whereas the Guid
        /// lookups by name use CompareTo.
        /// </summary>
        public CPSectionProfileInfo GetGenericProfileInfo(string name) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.Generic && item.Name == name) {
                    return item;
                }

            return null;
        }

        public CPSectionProfileInfo GetMeasurementProfileInfo(string name) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.Measurement && item.Name == name) {
                    return item;
                }

            return null;
        }

        public CPSectionProfileInfo GetMeasurementProfileInfo(int number) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.Measurement && item.MeasurementNumber == number) {
                    return item;
                }

            return null;
        }

        public CPSectionProfileInfo GetGeologicalProfileInfo(GeologicalCategory category) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.GeologicalLevel && item.Category == category)
                {
                    return item;
                }

            return null;
        }

        public CPSectionProfileInfo GetGeologicalProfileInfo(string name) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.GeologicalLevel && item.Name == name)
                {
                    return item;
                }

            return null;
        }

        /// <summary>
        /// Get profile type by Guid.
        /// </summary>
        /// <param name="guid">The profile guid.</param>
        public ProfileType GetProfileType(Guid guid) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Guid == guid) {
                    return item.Type;
                }

            return ProfileType.Undefined;
        }

        /// <summary>
        /// Compares the new info with every existing entry and returns false at the first conflict,
        /// leaving Infos unchanged; only when no entry conflicts is it appended and true returned.
        /// Example: with a Generic entry named "Top" present, adding Generic "TOP" fails because
        /// both names upper-case to "TOP", while adding Measurement 4 next to Measurement 3
        /// succeeds.
        /// </summary>
        public bool AddInfo(CPSectionProfileInfo info) {
            foreach (CPSectionProfileInfo item in Infos) {
                if (info.Type == ProfileType.NaturalTerrain)
                    if (item.Type == ProfileType.NaturalTerrain) {
                        return false;
                    }

                if (info.Type == ProfileType.Measurement)
                    if (item.Type == ProfileType.Measurement)
                        if (info.MeasurementNumber == item.MeasurementNumber) {
                            return false;
                        }

                // True unless both are GeologicalLevel with names equal after ToUpper; that one
                // case falls to the return false below, and every other pair goes on to the
                // Project and Generic checks. Short-circuiting means ToUpper runs here only for
                // geological pairs.
                if (info.Type != ProfileType.GeologicalLevel || item.Type != ProfileType.GeologicalLevel || info.Name.ToUpper().CompareTo(item.Name.ToUpper()) != 0) {
                    if (info.Type == ProfileType.Project && item.Type == ProfileType.Project) {
                        return false;
                    }

                    if (info.Type == ProfileType.Generic && item.Type == ProfileType.Generic && info.Name.ToUpper().CompareTo(item.Name.ToUpper()) == 0) {
                        return false;
                    }
                    continue;
                }

                // Reached only for two geological entries whose names match ignoring case.
                return false;
            }

            Infos.Add(info);
            return true;
        }

        /// <summary>
        /// Applies the same conflict rules as AddInfo, chosen by the existing item's type, except
        /// that geological names are compared with case-sensitive CompareTo rather than after
        /// ToUpper, so "Rock" and "ROCK" conflict for AddInfo but not here. Entries of a type not
        /// listed in the switch never match.
        /// </summary>
        public bool CheckIfExists(CPSectionProfileInfo info) {
            foreach (CPSectionProfileInfo item in Infos) {
                switch (item.Type) {
                    case ProfileType.NaturalTerrain:
                        if (item.Type == info.Type) {
                            return true;
                        }

                        break;
                    case ProfileType.Project:
                        if (item.Type == info.Type) {
                            return true;
                        }

                        break;
                    case ProfileType.Generic:
                        if (item.Type == info.Type && item.Name.ToUpper().CompareTo(info.Name.ToUpper()) == 0) {
                            return true;
                        }

                        break;
                    case ProfileType.Measurement:
                        if (item.Type == info.Type && item.MeasurementNumber == info.MeasurementNumber) {
                            return true;
                        }

                        break;
                    case ProfileType.GeologicalLevel:
                        if (item.Type == info.Type && item.Name.CompareTo(info.Name) == 0) {
                            return true;
                        }

                        break;
                }
            }
            return false;
        }

        public bool CheckIfExists(ProfileType type) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == type) {
                    return true;
                }

            return false;
        }

        /// <summary>
        /// Check if a profile with the measurement number exists.
        /// </summary>
        /// <param name="MeasurementNumber">The number of the measurement.</param>
        public bool CheckIfExists(int MeasurementNumber) {
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == ProfileType.Measurement) {
                    if (item.MeasurementNumber == MeasurementNumber) {
                        return true;
                    }
                }

            return false;
        }

        /// <summary>
        /// Check if a profile with the type and name exists.
        /// </summary>
        /// <param name="type">The profile type.</param>
        /// <param name="name">The profile name.</param>
        public bool CheckIfExists(ProfileType type, string name) {
            // Case-sensitive CompareTo with no type-specific rule, so for measurements the name is
            // compared, not the number.
            foreach (CPSectionProfileInfo item in Infos)
                if (item.Type == type)
                    if (item.Name.CompareTo(name) == 0) {
                        return true;
                    }

            return false;
        }

        /// <summary>
        /// Returns a new list on each call, so callers may add or remove items without touching
        /// Infos, though the entries themselves are shared.
        /// </summary>
        public List<CPSectionProfileInfo> GetProfiles(ProfileType profileType) {
            List<CPSectionProfileInfo> Result = new List<CPSectionProfileInfo>();
            foreach (CPSectionProfileInfo info in Infos)
            {
                if (info.Type == profileType)
                {
                    Result.Add(info);
                }
            }
            return Result;
        }

        /// <summary>
        /// Must mirror SerializeOut: base data, an Int32 count, then that many infos.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream) {
            base.SerializeIn(binStream);

            // Entries are read only when Version equals 1 after the base has read its part; for
            // any other value Infos keeps its previous contents and nothing more is consumed from
            // the stream.
            if (Version == 1) {
                int number = binStream.ReadInt32();

                // Replaces rather than appends, so entries held before loading do not stay
                // alongside the read ones.
                Infos = new List<CPSectionProfileInfo>();

                for (int i = 0; i < number; i++) {
                    CPSectionProfileInfo info = new CPSectionProfileInfo(ProfileType.NaturalTerrain, "", "");
                    info.SerializeIn(binStream);
                    Infos.Add(info);
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream) {
            base.SerializeOut(binStream);
            // The count goes before the entries so SerializeIn knows how many to read back.
            binStream.Write(Infos.Count);
            foreach (CPSectionProfileInfo item in Infos) {
                item.SerializeOut(binStream);
            }
        }
    }
}
