using System.IO;
using SysaNix;

namespace CPGraphic.Document.Settings.ServicingNotes
{
    /// <summary>
    /// A user-defined service note: its name, whether the printed note shows a grid, and its
    /// lines of columns.
    /// </summary>
    public class CPUserDefServiceNote : CPNameable
    {
        public bool ShowGrid { get; set; }

        public CPUserDefSNColumnsList ColumnsList { get; set; }

        public CPUserDefServiceNote()
            : base(ObjectType.Undefined)
        {
            ShowGrid = true;
            ColumnsList = new CPUserDefSNColumnsList();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        public CPUserDefServiceNote(CPUserDefServiceNote serviceNote)
            : base(serviceNote)
        {
            ShowGrid = serviceNote.ShowGrid;
            ColumnsList = new CPUserDefSNColumnsList(serviceNote.ColumnsList);
        }

        /// <summary>
        /// The name, as the lists of notes show it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public override void SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            ShowGrid = binStream.ReadBoolean();
            ColumnsList = new CPUserDefSNColumnsList();
            ColumnsList.SerializeIn(binStream);
        }

        public override void SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(ShowGrid);
            ColumnsList.SerializeOut(binStream);
        }
    }
}
