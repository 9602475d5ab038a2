/*
 * Models the project profile of a section, holding geometry objects and template references on top
 * of the base profile. Its stream format nests a second version number: SerializeOut sets Version
 * to 100 and writes a byte 3 after the base data, and SerializeIn uses that byte when Version is
 * at least 100 and the base Version otherwise, reading geometry from version 1 and references from
 * version 2.
 */
using TortaTix.General;
using TortaTix.Roads.Sections.Template;
using System;
using System.IO;

namespace TortaTix.Roads.Sections {
    public class CPSectionProfileProject : CPSectionProfile {

        public CPGeomObjectCollection GeomObjects { get; private set; }

        public CPTemplateObjectCollection References { get; private set; }

        public CPSectionProfileProject()
            : base(ProfileType.Project) {
            GeomObjects = new CPGeomObjectCollection(null);
            References = new CPTemplateObjectCollection();
        }

        public CPSectionProfileProject(Guid guid)
            : base(guid, ProfileType.Project, "", -1, GeologicalCategory.Second) {
            GeomObjects = new CPGeomObjectCollection(null);
            References = new CPTemplateObjectCollection();
        }

        /// <summary>
        /// References is a new collection holding the same template objects as the source.
        /// </summary>
        public CPSectionProfileProject(CPSectionProfileProject profile)
            : base(profile) {
            GeomObjects = new CPGeomObjectCollection(profile.GeomObjects);

            References = new CPTemplateObjectCollection();

            foreach (CPTemplateObject item in profile.References) {
                References.Add(item);
            }
        }

        #region Serialisation

        public override void SerializeIn(BinaryReader binStream) {
            base.SerializeIn(binStream);
            byte virtualVersion = Version;
            if (Version >= 100) {
                virtualVersion = binStream.ReadByte();
            }
            if (virtualVersion >= 1) {
                // Cleared first so reading does not add to geometry already held.
                GeomObjects.Clear();
                GeomObjects.SerializeIn(binStream);
                if (virtualVersion >= 2) {
                    References.SerializeIn(binStream);
                }
            }
        }

        public override void SerializeOut(BinaryWriter binStream) {
            // Must come before base.SerializeOut so the base writes 100, which tells SerializeIn
            // to expect the extra version byte.
            Version = 100;
            base.SerializeOut(binStream);
            binStream.Write((byte)3);
            GeomObjects.SerializeOut(binStream);
            References.SerializeOut(binStream);
        }

        #endregion Serialisation

    }
}
