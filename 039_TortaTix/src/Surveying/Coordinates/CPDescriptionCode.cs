/*
 * Maps a short field code to a longer description with an optional symbol number, and expands
 * matching text through Replace. The code, description and symbol are persisted after the base
 * CPObject data, with int.MaxValue standing for a missing symbol.
 */
using System;
using SysaNix;
using System.ComponentModel;
using System.IO;

namespace TortaTix.Surveying.Coordinates
{
    public class CPDescriptionCode:CPObject
    {
        public string Code { get; set; }
        public string Description { get; set; }
        public int? Symbol { get; set; }        

        public CPDescriptionCode() 
            : base(ObjectType.Geometric,1)
        {
            Description = "";
            Code = "";
            Symbol = null;
        }

        public CPDescriptionCode( String description, String code, int? symbol)
            : base(ObjectType.Geometric, 1)
        {
            Description = description;
            Code = code;
            Symbol = symbol;
        }

        public CPDescriptionCode(CPDescriptionCode code)
            : base(code)
        {
            Description = code.Description;
            Code = code.Code;
            Symbol = code.Symbol;
        }

        /// <summary>
        /// Example with Code "FH", Description "Fire hydrant" and Symbol 12: " fh [ north ] " is
        /// trimmed, its last bracketed part "north" is split off, "fh" matches the code ignoring
        /// case, the description gains the prefix ",S12-", and the bracket text is appended to give
        /// ",S12-Fire hydrant-north".
        /// </summary>
        public string Replace( string description )
        {
            string replacedDescription = description.Trim();
            
            int lastIndexOf = replacedDescription.LastIndexOf('[');
            string erase = "";
            // A bracketed part counts only when the text ends with ']', and the last '[' marks
            // where it starts.
            if(  lastIndexOf != -1 && replacedDescription[replacedDescription.Length-1] == ']')
            {
                erase = replacedDescription.Substring( lastIndexOf + 1, replacedDescription.Length - lastIndexOf -2 );
                erase = erase.Trim();
                replacedDescription = replacedDescription.Substring( 0 , lastIndexOf  );
                replacedDescription = replacedDescription.Trim();
            }
 
            bool isValidCode = false;
            // The text matches when it equals either the code or the description, ignoring case.
            if( replacedDescription.ToLower() == Code.ToLower() ||  replacedDescription.ToLower() == Description.ToLower() )
            {
                replacedDescription = Description;

                string symbol = "";
                if( Symbol != null )
                {
                    symbol = String.Format( ",S{0}", Symbol.Value );
                }

                if( replacedDescription.Length == 0 )
                {
                    replacedDescription = symbol;
                }
                else if( replacedDescription[0] != ',')
                {
                    replacedDescription = symbol + "-" + replacedDescription;
                }
                else
                {
                    // A description that starts with a comma gets the symbol before its first '-',
                    // or at the end if there is none, so ",A-pipe" becomes ",A,S12-pipe".
                    int dashIndex = replacedDescription.IndexOf('-');
                    if( dashIndex == -1 )
                    {
                        replacedDescription += symbol;
                    }
                    else
                    {
                        replacedDescription = replacedDescription.Insert( dashIndex , symbol );
                    }
                }
                isValidCode = true;
            }

            if( erase.Length > 0 )
            {
                // The bracket text is joined with '-' unless the expanded text already ends with one.
                if( isValidCode && replacedDescription.Length > 0 && replacedDescription[replacedDescription.Length - 1] != '-' )
                {
                    replacedDescription += "-";
                }
                
                replacedDescription += erase;
            }

            return replacedDescription;
        }

        public override void  SerializeIn(BinaryReader binStream)
        {
            base.SerializeIn(binStream);
            // Fields are read only when Version is 1 after the base read; otherwise the defaults
            // stay.
            if (Version == 1)
            {
                Description = binStream.ReadString();
                Code = binStream.ReadString();
                
                int symbol = binStream.ReadInt32();
                Symbol = symbol != int.MaxValue ? symbol : null;
            }
        }

        public override void  SerializeOut(BinaryWriter binStream)
        {
            base.SerializeOut(binStream);
            binStream.Write(Description);
            binStream.Write(Code);
            // int.MaxValue marks a missing symbol, so a real symbol of int.MaxValue reads back as
            // null.
            if (Symbol != null)
                binStream.Write(Symbol.Value);
            else
                binStream.Write(int.MaxValue);

        }
    }
}
