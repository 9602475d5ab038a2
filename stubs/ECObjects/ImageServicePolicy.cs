// Stand-in for the EC object framework: the policy the image service asks its providers to fill in.
namespace Bentley.EC.Presentation.Image
{
    public class ImageServicePolicy
    {
    }
}
