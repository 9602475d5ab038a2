/*
 * Wraps a section profile record as a combo item, copying its Guid and building a display Name
 * from its profile type: measurement number plus short date for natural terrain, or a first,
 * second or third label for geological levels.
 */
using System;
using TortaTix.Roads.Sections;

namespace Bentley.topoGRAPH.Dialogs.Sections {
    internal class TagCombo {
        public Guid Guid { get; set; }
        public string Name { get; set; }
        
        [System.ComponentModel.Browsable(false)]
        public CPSectionProfileInfo Info { get; set; }

        public TagCombo(CPSectionProfileInfo info) {
            Info = info;
            Guid = info.Guid;
            // Name stays null for any other profile type.
            if (info.Type == ProfileType.NaturalTerrain) {
                // The "d" format gives the culture's short date, so measurement 3 shows as "3 - "
                // followed by that date.
                Name = string.Format("{0} - {1:d}", info.MeasurementNumber, info.Date);
            } else if (info.Type == ProfileType.GeologicalLevel) {
                if (info.Category == GeologicalCategory.First) {
                    Name = EditSectionsControlStrings.First;                    
                } else if (info.Category == GeologicalCategory.Second) {
                    Name = EditSectionsControlStrings.Second;
                  } else {
                    Name = EditSectionsControlStrings.Third;
                }
            }
        }

    }
}
