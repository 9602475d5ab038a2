using System.IO;

namespace CPControls
{
    /// <summary>
    /// The saved layout of one grid column: its key, visibility, width and position.
    /// </summary>
    public class CPGridExColumnProperties
    {
        public string Id { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public int Position { get; set; }

        public CPGridExColumnProperties()
        {
            Id = "";
        }

        public CPGridExColumnProperties(string id, bool visible, int width, int position)
        {
            Id = id;
            Visible = visible;
            Width = width;
            Position = position;
        }

        public void SerializeIn(BinaryReader binStream)
        {
            Id = binStream.ReadString();
            Visible = binStream.ReadBoolean();
            Width = binStream.ReadInt32();
            Position = binStream.ReadInt32();
        }

        public void SerializeOut(BinaryWriter binStream)
        {
            binStream.Write(Id);
            binStream.Write(Visible);
            binStream.Write(Width);
            binStream.Write(Position);
        }
    }
}
