// Stand-in for the UI control library: the library's push button, a WinForms button.
namespace Bentley.UI.Controls.WinForms
{
    public class BButton : System.Windows.Forms.Button
    {
        /// <summary>The images the button's ImageIndex picks from.</summary>
        public System.Windows.Forms.ImageList BImageList
        {
            get { return ImageList; }
            set { ImageList = value; }
        }

        /// <summary>Whether the button takes the focus when clicked.</summary>
        public bool Selectable
        {
            get { return GetStyle (System.Windows.Forms.ControlStyles.Selectable); }
            set { SetStyle (System.Windows.Forms.ControlStyles.Selectable, value); }
        }

        /// <summary>Whether a border is drawn: without one the button is flat with no frame.</summary>
        public bool DrawBorder
        {
            get { return System.Windows.Forms.FlatStyle.Flat != FlatStyle || 0 != FlatAppearance.BorderSize; }
            set
            {
                FlatStyle = value ? System.Windows.Forms.FlatStyle.Standard : System.Windows.Forms.FlatStyle.Flat;
                FlatAppearance.BorderSize = value ? 1 : 0;
            }
        }
    }
}
