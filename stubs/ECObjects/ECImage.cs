// Stand-in for the EC object framework: an image a provider found, with the key it answers.
namespace Bentley.EC.Presentation.Image
{
    public class ECImage
    {
        public System.Drawing.Image Image { get; set; }

        public ImageKey Key { get; set; }

        public string SuggestedFileName { get; set; }

        /// <summary>True for the fallback image given when no provider has one for the key.</summary>
        public bool IsDefault { get; set; }
    }
}
