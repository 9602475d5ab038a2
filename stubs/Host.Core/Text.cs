// Stand-in for the host program: a text element.
namespace Bentley.Internal.MicroStation.Elements
{
    public class Text : Element
    {
        public Text (ModelReference model) : base (model, ElementType.Text)
        {
        }

        /// <summary>The text style (its id in the file's style table) the text takes.</summary>
        public void SetTextStyleByID (uint styleId)
        {
            TextStyleId = (int)styleId;
        }

        /// <summary>An annotation text is drawn at the annotation scale.</summary>
        public bool IsAnnotation { get; set; }

        public Scale AnnotationScale { get; set; }

        /// <summary>The text's string (098's TGXAttribute reads it).</summary>
        public string TextString
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
