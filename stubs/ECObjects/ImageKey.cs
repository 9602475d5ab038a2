// Stand-in for the EC object framework: names an image: its moniker type ("ECClassImage", "ECLiteralImage"), the
// name within that type and the size asked for. A moniker is "type:name".
using System.Drawing;
using Bentley.ECObjects.Schema;

namespace Bentley.EC.Presentation.Image
{
    public class ImageKey
    {
        public const string ECClassImageMonikerType = "ECClassImage";

        public ImageKey (string moniker, Size size)
        {
            int colon = null == moniker ? -1 : moniker.IndexOf (':');
            Type = colon < 0 ? "ECLiteralImage" : moniker.Substring (0, colon);
            Name = colon < 0 ? moniker : moniker.Substring (colon + 1);
            Size = size;
        }

        /// <summary>A key for the moniker at the default size (16 x 16).</summary>
        public ImageKey (string moniker) : this (moniker, new Size (16, 16))
        {
        }

        public ImageKey (string monikerType, string name, Size size)
        {
            Type = monikerType;
            Name = name;
            Size = size;
        }

        public string Type { get; private set; }

        public string Name { get; private set; }

        public Size Size { get; private set; }

        public string Moniker
        {
            get { return Type + ":" + Name; }
        }

        /// <summary>The moniker of a class's image: "ECClassImage:Schema:Class".</summary>
        public static string CreateECClassImageMoniker (IECClass ecClass)
        {
            return ECClassImageMonikerType + ":" + (null == ecClass.Schema ? "" : ecClass.Schema.Name) + ":" + ecClass.Name;
        }

        /// <summary>The class image moniker with options appended: "ECClassImage:Schema:Class:Option...".</summary>
        public static string CreateECClassImageMoniker (IECClass ecClass, string[] options)
        {
            string moniker = CreateECClassImageMoniker (ecClass);
            foreach (string option in options ?? new string[0])
                moniker += ":" + option;
            return moniker;
        }

        public override bool Equals (object obj)
        {
            ImageKey other = obj as ImageKey;
            return null != other && other.Moniker == Moniker && other.Size == Size;
        }

        public override int GetHashCode ()
        {
            return Moniker.GetHashCode () ^ Size.GetHashCode ();
        }

        public override string ToString ()
        {
            return Moniker;
        }
    }
}
