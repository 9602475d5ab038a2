// Stand-in for the host program: the text settings of the default (seed) file, which fill in what a style leaves unset.
namespace Bentley.Ustn.Text
{
    public class RunPropertiesSettings
    {
        public double Height { get; set; }
        public double Width { get; set; }

        /// <summary>The seed file's text size: one master unit high and wide.</summary>
        public static RunPropertiesSettings FromDefaultFile ()
        {
            return new RunPropertiesSettings { Height = 1.0, Width = 1.0 };
        }
    }
}
