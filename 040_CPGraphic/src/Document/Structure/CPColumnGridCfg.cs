using System;

namespace CPGraphic.Document.Structure
{
    /// <summary>
    /// Stores the layout of one grid column: its key, position, visibility and width
    /// </summary>
    public class CPColumnGridCfg : SysaNix.CPObject
    {
        public string Key { get; set; }

        public int Position { get; set; }

        public bool Visible { get; set; }

        public int Width { get; set; }

        public CPColumnGridCfg()
            : base(SysaNix.ObjectType.Undefined, 1)
        {
            Key = "";
            Visible = true;
        }

        public override void SerializeIn(System.IO.BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            if (Version == 1)
            {
                Key = binStream.ReadString();
                Position = binStream.ReadInt32();
                Visible = binStream.ReadBoolean();
                Width = binStream.ReadInt32();
            }
        }

        public override void SerializeOut(System.IO.BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(Key);
            binStream.Write(Position);
            binStream.Write(Visible);
            binStream.Write(Width);
        }
    }
}
