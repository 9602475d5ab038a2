/*
 * Carries the type, name and description for a new graph document. GraphDoc is the only property
 * that can be set from outside, and it starts null.
 */
namespace CPGraphic.Document
{
    public class CreateGraphDocEventArgs
    {
        public CPGraphDoc GraphDoc { get; set; }
        public GraphDocType GraphDocType { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }

        public CreateGraphDocEventArgs(GraphDocType docType, string name, string description)
        {
            this.GraphDocType = docType;
            this.Name = name;
            this.Description = description;
            this.GraphDoc = null;
        }
    }
}
