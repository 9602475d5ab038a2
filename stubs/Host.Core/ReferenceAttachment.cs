// Stand-in for the host program: a reference attachment is a model reference that another model attaches.
namespace Bentley.Internal.MicroStation
{
    public class ReferenceAttachment : ModelReference
    {
        public ReferenceAttachment (string name)
            : base (name)
        {
            LogicalName = "";
        }

        /// <summary>The attachment's logical name; empty when it has none.</summary>
        public string LogicalName { get; set; }

        /// <summary>The attached file's name as the attachment shows it.</summary>
        public string DisplayAttachName { get; set; }

        /// <summary>Shown in the views.</summary>
        public bool IsDisplayed { get; set; } = true;

        /// <summary>The attached file was found.</summary>
        public bool IsFound { get; set; } = true;
    }
}
