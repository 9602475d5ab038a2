// Stand-in for the EC object framework: hands out the image service.
namespace Bentley.EC.Presentation.Image
{
    public static class ImageServiceFactory
    {
        private static readonly ImageService s_service = new ImageService ();

        public static ImageService GetService ()
        {
            return s_service;
        }
    }
}
