/*
 * Static text, path, angle and serial-port helpers for Windows Forms code, with no instance state;
 * the only shared data is the public static state table. GetSerialPortNumber relies on IsNumeric
 * to filter port names. The one-argument ShortenPath passes a 40-character limit to the
 * two-argument version. RemoveDiacritical runs ChangeChar on every character and then does the
 * layer-name substitution. ConvertToXML stands alone: it swaps listed characters for fixed
 * replacement strings instead of stripping accents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.IO.Ports;
using System.Text.RegularExpressions; 
using System.Windows.Forms;

namespace SysaNix
{
    public class CPUtils
    {
        /// <summary>
        /// Maps a full state name to its two-letter code, with 27 entries. Lookups use the default
        /// ordinal comparer, so a key must match exactly, including case and accents. The field is
        /// public, static and mutable, so any change made by one caller is seen by all callers.
        /// </summary>
        public static Dictionary<string, string> statesOfBrazil = new Dictionary<string, string>() 
        {
            {"Acre",            "AC"},
            {"Alagoas",         "AL"},
            {"Amapá",           "AP"},
            {"Amazonas",        "AM"},
            {"Bahia",           "BA"},
            {"Ceará",           "CE"},
            {"Distrito Federal","DF"},
            {"Goiás",           "GO"},
            {"Espírito Santo",  "ES"},
            {"Maranhão",        "MA"},
            {"Mato Grosso",     "MT"},
            {"Mato Grosso do Sul", "MS"},
            {"Minas Gerais",    "MG"},
            {"Pará",            "PA"},
            {"Paraiba",         "PB"},
            {"Paraná",          "PR"},
            {"Pernambuco",      "PE"},
            {"Piauí",           "PI"},
            {"Rio de Janeiro",  "RJ"},
            {"Rio Grande do Norte", "RN"},
            {"Rio Grande do Sul", "RS"},
            {"Rondônia", "RO"},
            {"Rorâima", "RR"},
            {"São Paulo", "SP"},
            {"Santa Catarina", "SC"},
            {"Sergipe", "SE"},
            {"Tocantins", "TO"}
        };

        /// <summary>
        /// The result of GetAngleFormat, which only inspects the characters present and does not
        /// parse the angle.
        /// </summary>
        public enum AngleFormat
        {
            Undefined,
            SimpleFormat,
            CompleteFormat
        }

        /// <summary>
        /// A number may have an optional sign, then digits, an optional single separator, then
        /// digits. Because every part is optional, an empty string or a lone sign also matches. The
        /// separator is escaped with one backslash, so it is treated as one literal character.
        /// </summary>
        public static bool IsNumeric(string strNum, string decimalSeparator = ".")
        {
            // With the default separator the pattern is ^[-+]?\d*\.?\d*$, so "-12.5" and "7"
            // match, while "1,5" and "1.2.3" do not.
            Regex objNotNumericPattern = new Regex("^[-+]?\\d*\\" + decimalSeparator + "?\\d*$");
            return objNotNumericPattern.IsMatch(strNum);
        }


        /// <summary>
        /// Keeps the last path segment, from the final backslash onward, and removes characters
        /// just before it to make room for "...". Example with maxPath 20 and
        /// C:\folder\subfolder\data.txt (28 characters): idx is 19, startTrunc is 19 - 3 - 8 = 8,
        /// and the result is C:\folde...\data.txt, which is exactly 20 characters.
        /// </summary>
        public static string ShortenPath(string Inpath, int maxPath)
        {
            string path = Inpath;

            if (path.Length <= maxPath) return path;
            
            int idx = path.LastIndexOf('\\');
            // A path with no backslash is cut to its first maxPath - 3 characters, and "..." is
            // added to make exactly maxPath.
            if (idx < 0) return path.Substring(0, maxPath - 3) + "...";

            int startTrunc = idx - 3 - (path.Length - maxPath);
            // If too little of the head would remain, the whole head is replaced by "..." and only
            // the last segment is kept.
            if (idx <= 3 || startTrunc < 1)
                path = "..." + path.Substring(idx);
            else
                path = path.Substring(0, startTrunc) + "..." + path.Substring(idx);

            // Final clamp for a last segment that is longer than the limit on its own, so the
            // result never exceeds maxPath.
            if (path.Length > maxPath) path = path.Substring(0, maxPath - 3) + "...";

            return path;
        }

        public static string ShortenPath(string Inpath)
        {
            return ShortenPath(Inpath, 40);
        }


        /// <summary>
        /// The complete format needs all three marks, as in 45°30'15"; that check comes first, so a
        /// string like 45°30'15.5" is still complete. Otherwise any dot, as in 45.5, gives the
        /// simple format. A plain 45 is undefined.
        /// </summary>
        public static AngleFormat GetAngleFormat(string angle)
        {
            if(angle.Contains("°") && angle.Contains("'") && angle.Contains("\""))
                return AngleFormat.CompleteFormat;

            if (angle.Contains("."))
                return AngleFormat.SimpleFormat;

            return AngleFormat.Undefined;
        }

        /// <summary>
        /// Returns the numeric parts of the port names that begin with COM (in any case), sorted
        /// ascending. For example, COM10 and com3 give [3, 10]. On failure it returns null and sets
        /// errNumber to 1 if a conversion threw, or 2 if no port qualified. On success errNumber is
        /// left unchanged.
        /// </summary>
        public static List<int> GetSerialPortNumber(ref int errNumber)
        {
            List<int> serialPortNumbers = new List<int>();

            foreach (string s in SerialPort.GetPortNames())
            {
                try
                {
                    string s2 = s.ToUpper();

                    if (s2.StartsWith("COM"))
                    {
                        // Everything after the three letters COM; a bare "COM" leaves an empty
                        // string.
                        string s3 = s2.Substring(3, s2.Length - 3);

                        // An empty remainder passes IsNumeric, and Convert.ToInt32 then throws.
                        // That exception is caught below and ends the whole scan with error 1.
                        if (CPUtils.IsNumeric(s3))
                        {
                            
                            serialPortNumbers.Add(Convert.ToInt32(s3));
                        }
                    }
                }
                catch (Exception)
                {
                    errNumber = 1;
                    return null;
                }
            }

            // Non-COM names are skipped silently, so a machine with only such ports also returns
            // error 2.
            if (serialPortNumbers.Count == 0)
            {
                errNumber = 2;
                return null;
            }

            serialPortNumbers.Sort();

            return serialPortNumbers;
        }

        /// <summary>
        /// Builds a new string one character at a time through ChangeChar, then writes it back
        /// through the ref parameter. For example, "Ação 1.2" becomes "Acao 1.2" when
        /// bOnlyDiacritical is true, and "Acao_1_2" when it is false.
        /// </summary>
        public static void RemoveDiacritical(ref string oszText, bool bOnlyDiacritical, bool bIsLayerName = false)
        {
            string sTextAux = "";

            for (int i = 0; i < oszText.Length; i++)
            {
                char ch = oszText[i];
                ChangeChar(ref ch, bOnlyDiacritical);
                sTextAux += ch;
            }

            // For layer names, slashes are also turned into underscores. This happens after the
            // per-character pass, regardless of bOnlyDiacritical.
            if (bIsLayerName)
                sTextAux = sTextAux.Replace('/', '_');

            oszText = sTextAux;
        }


        /// <summary>
        /// Accented vowels, Ñ/ñ and Ç/ç are mapped to their plain letters whatever the flag, and
        /// their case is kept. Nothing follows the switch, so each break or return simply ends the
        /// method.
        /// </summary>
        public static void ChangeChar(ref char ch, bool bOnlyDiacritical)
        {
            switch (ch)
            {
                case 'À':
                case 'Á':
                case 'Â':
                case 'Ã':
                case 'Ä':
                    ch = 'A';
                    break;
                case 'È':
                case 'É':
                case 'Ê':
                case 'Ë':
                    ch = 'E';
                    break;
                case 'Ì':
                case 'Í':
                case 'Î':
                case 'Ï':
                    ch = 'I';
                    break;
                case 'Ò':
                case 'Ó':
                case 'Ô':
                case 'Õ':
                case 'Ö':
                    ch = 'O';
                    break;
                case 'Ù':
                case 'Ú':
                case 'Û':
                case 'Ü':
                    ch = 'U';
                    break;
                case 'à':
                case 'á':
                case 'â':
                case 'ã':
                case 'ä':
                    ch = 'a';
                    break;
                case 'è':
                case 'é':
                case 'ê':
                case 'ë':
                    ch = 'e';
                    break;
                case 'ì':
                case 'í':
                case 'î':
                case 'ï':
                    ch = 'i';
                    break;
                case 'ò':
                case 'ó':
                case 'ô':
                case 'õ':
                case 'ö':
                    ch = 'o';
                    return;
                case 'ù':
                case 'ú':
                case 'û':
                case 'ü':
                    ch = 'u';
                    return;
                case 'Ñ':
                    ch = 'N';
                    return;
                case 'ñ':
                    ch = 'n';
                    return;
                case 'Ç':
                    ch = 'C';
                    break;
                case 'ç':
                    ch = 'c';
                    break;
                default:
                    // Only when more than diacritics should be removed: plus becomes minus, and
                    // dot and space become underscore. Any other character stays as it is.
                    if (!bOnlyDiacritical)
                    {
                        switch (ch)
                        {
                            case '+':
                                ch = '-';
                                return;
                            case '.':
                                ch = '_';
                                return;
                            case ' ':
                                ch = '_';
                                break;
                        }
                    }

                    return;
            }

        }

        /// <summary>
        /// Copies the text one character at a time. Each character listed in the switch is replaced
        /// by the fixed two-character string given for it, and any other character is appended
        /// unchanged.
        /// </summary>
        public static string ConvertToXML(string oszTexto)
        {
            StringBuilder sb = new StringBuilder();
            string sAux = "";

            for (int i = 0; i < oszTexto.Length; i++)
            {
                char ch = oszTexto[i];
                // Starts as the character itself, so any character without a case below is copied
                // as is.
                sAux = new string(oszTexto[i], 1);

                switch (ch)
                {
                    case 'Ã':
                        sAux = "Ãƒ";
                        break;
                    case 'Â':
                        sAux = "Ã‚";
                        break;
                    case 'Á':
                        sAux = "Ã\u0081";
                        break;
                    case 'À':
                        sAux = "Ã€";
                        break;
                    case 'Ä':
                        sAux = "Ã„";
                        break;
                    case 'Ê':
                        sAux = "ÃŠ";
                        break;
                    case 'É':
                        sAux = "Ã‰";
                        break;
                    case 'È':
                        sAux = "Ãˆ";
                        break;
                    case 'Ë':
                        sAux = "Ã‹";
                        break;
                    case 'Î':
                        sAux = "ÃŽ";
                        break;
                    case 'Í':
                        sAux = "Ã\u008D";
                        break;
                    case 'Ì':
                        sAux = "ÃŒ";
                        break;
                    case 'Ï':
                        sAux = "Ã\u008F";
                        break;
                    case 'Õ':
                        sAux = "Ã•";
                        break;
                    case 'Ô':
                        sAux = "Ã”";
                        break;
                    case 'Ó':
                        sAux = "Ã“";
                        break;
                    case 'Ò':
                        sAux = "Ã’";
                        break;
                    case 'Ö':
                        sAux = "Ã–";
                        break;
                    case 'Û':
                        sAux = "Ã›";
                        break;
                    case 'Ú':
                        sAux = "Ãš";
                        break;
                    case 'Ü':
                        sAux = "Ãœ";
                        break;
                    case 'Ù':
                        sAux = "Ã™";
                        break;
                    case 'ã':
                        sAux = "Ã£";
                        break;
                    case 'â':
                        sAux = "Ã¢";
                        break;
                    case 'á':
                        sAux = "Ã¡";
                        break;
                    case 'à':
                        sAux = "Ã\u00A0";
                        break;
                    case 'ä':
                        sAux = "Ã¤";
                        break;
                    case 'ê':
                        sAux = "Ãª";
                        break;
                    case 'è':
                        sAux = "Ã¨";
                        break;
                    case 'é':
                        sAux = "Ã©";
                        break;
                    case 'ë':
                        sAux = "Ã«";
                        break;
                    case 'î':
                        sAux = "Ã®";
                        break;
                    case 'í':
                        sAux = "Ã\u00AD";
                        break;
                    case 'ì':
                        sAux = "Ã¬";
                        break;
                    case 'ï':
                        sAux = "Ã¯";
                        break;
                    case 'õ':
                        sAux = "Ãµ";
                        break;
                    case 'ô':
                        sAux = "Ã´";
                        break;
                    case 'ó':
                        sAux = "Ã³";
                        break;
                    case 'ò':
                        sAux = "Ã²";
                        break;
                    case 'ö':
                        sAux = "Ã¶";
                        break;
                    case 'û':
                        sAux = "Ã»";
                        break;
                    case 'ú':
                        sAux = "Ãº";
                        break;
                    case 'ù':
                        sAux = "Ã¹";
                        break;
                    case 'ü':
                        sAux = "Ã¼";
                        break;
                    case 'Ñ':
                        sAux = "Ã‘";
                        break;
                    case 'ñ':
                        sAux = "Ã±";
                        break;
                    case 'Ç':
                        sAux = "Ã‡";
                        break;
                    case 'ç':
                        sAux = "Ã§";
                        break;
                    case '°':
                        sAux = "Â°";
                        break;
                }
                sb.Append(sAux);
            }
            return sb.ToString();
        }
        
    }

}
