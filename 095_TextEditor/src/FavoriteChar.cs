/*
 * Pairs a character code with a description in public fields, and the parameterless constructor
 * sets the description to null and the code to '\0'.
 */
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml.Schema;
using System.Xml.Serialization;

namespace TextEditor
{
    public class FavoriteChar
    {
        public string Description = null;

        public char Code;

        public FavoriteChar()
        {
            this.Description = null;
            this.Code = '\0';
        }

        public FavoriteChar(string d, char c)
        {
            this.Description = d;
            this.Code = c;
        }
   }
}
