using System;
using CPGraphic.Document;
using TortaTix;
using TortaTix.Surveying;
using TortaTix.Equation;
using SysaNix;
namespace Bentley.topoGRAPH.Tg98Converter
{
    /// <summary>
    /// Class of constant and/or auxiliary variables in legacy conversion.
    /// </summary>
    public partial class Common
    {
        /// <summary>
        /// Enumeration with legacy kind of conversion.
        /// </summary>
        public enum ConvertionType
        {
            /// <summary>
            /// Conversion of Road Old Format File.
            /// </summary>
            Roads = 9,
            /// <summary>
            /// Conversion of Horizontal Alignment Old Format File.
            /// </summary>
            HorizontalAlignment,
            /// <summary>
            /// Conversion of Vertical Alignment Old Format File.
            /// </summary>
            VerticalAlignment,
            /// <summary>
            /// Conversion of Sections Old Format File.
            /// </summary>
            Sections,
            /// <summary>
            /// Conversion of Coordinate Old Format File.
            /// </summary>
            Coordinates = 5,
            /// <summary>
            /// Conversion of Drawing Old Format File.
            /// </summary>
            Drawing = 14,            
            /// <summary>
            /// Conversion of Earthworks Old Format File.
            /// </summary>
            Earthworks = 13,
            /// <summary>
            /// Conversion of Radial Shots Old Format File.
            /// </summary>
            RadialShots = 8,
            /// <summary>
            /// Conversion of Traverse Old Format File.
            /// </summary>
            Traverses = 7,
            /// <summary>
            /// Conversion of Field Book Old Format File.
            /// </summary>
            FieldBook = 6,
            /// <summary>
            /// Conversion of Topographic Old Format File.
            /// </summary>
            Topographic = 4,
            /// <summary>
            /// Conversion of Metric Old Format File.
            /// </summary>
            Cartesian = 3,
            /// <summary>
            /// Conversion of Geodetic Old Format File.
            /// </summary>
            Geodetic = 2,
            /// <summary>
            /// Conversion of UTM  Old Format File.
            /// </summary>            
            UTM = 1           
        }

        /// <summary>
        /// Creates a new GrafDoc instance, acording to type of conversion
        /// </summary>
        /// <param name="name"></param>
        /// <param name="description"></param>
        /// <param name="autor"></param>
        /// <param name="ctype"></param>
        /// <returns>A CPGraphDoc instance</returns>
        public static CPGraphDoc CreateGrafDocInstance(string name, string description, string autor, ConvertionType ctype)
        {
            // Only FieldBook, UTM, Geodetic, Cartesian, Topographic, Roads, Earthworks and Drawing
            // get a document. Every other kind returns null, so callers must check the result
            // before using it.
            CPGraphDoc result = null;
            switch (ctype)
            {
                case ConvertionType.FieldBook:
                    {
                        result = new CPGraphDocSurveyFieldBook(null, null, name, description);
                    }
                    break;
                case ConvertionType.UTM:
                    {
                        result = new CPGraphDocUTM(null, name, description, null, autor);
                    }
                    break;
                case ConvertionType.Geodetic:
                    {
                        result = new CPGraphDocGeodetic(null, name, description, null, autor);
                    }
                    break;
                case ConvertionType.Cartesian:
                    {
                        result = new CPGraphDocCartesian(null, name, description, null, autor);
                    }
                    break;
                case ConvertionType.Topographic:
                    {
                        result = new CPGraphDocTopographic(null, name, description, null, autor);
                    }
                    break;
                case ConvertionType.Roads:
                    {
                        result = new CPGraphDocRoad(null, null, name, description, "");
                    }
                    break;
                case ConvertionType.Earthworks:
                    {
                        result = new CPGraphDocEarthworks(null, null, name, description, "");
                    }
                    break;
                case ConvertionType.Drawing:
                    {
                        // Drawing files have no dedicated document class and become a plain
                        // document of type Surveying.
                        result = new CPGraphDoc(null, name, description, null, GraphDocType.Base, "");
                    }
                    break;
            }
            

            return result;
        }

        /// <summary>
        /// Gets the instalation path on registry
        /// </summary>
        /// <returns></returns>
        public static string GetInstalationPath()
        {
            Microsoft.Win32.RegistryKey key;

            //Try to get teh installation path in registry

            key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("char *Pointer Informática");
            // An empty string is returned only when the vendor key or the "Pasta" value is
            // missing. The nested "topoGRAPH SE" and "Info" keys are opened without a null check.
            if (key == null)
                return string.Empty;


            object _path = key.OpenSubKey("topoGRAPH SE").OpenSubKey("Info").GetValue("Pasta");

            if (_path == null)
                return string.Empty;
            else
                return _path.ToString();
        }

        /// <summary>
        /// Converts Legacy CMatrix to Matrix
        /// </summary>
        /// <param name="legacyCMatrix"></param>
        /// <returns></returns>
        public unsafe static Matrix ConvertMatrix(CMatrix* legacyCMatrix)
        {
            Matrix result;
            int lines;
            int columns;

            // The pointer is dereferenced without a check and must be non-null. The new matrix has
            // the same size as the legacy one.
            lines = legacyCMatrix->GetNumLines();
            columns = legacyCMatrix->GetNumCols();

            result = new Matrix(lines, columns);

            for (int i = 0; i < lines; i++)
            {
                for (int j = 0; j < columns; j++)
                {
                    result.SetElement(i, j, legacyCMatrix->GetAt(i, j));
                }
            }


            return result;
        }

        /// <summary>
        /// Builds a column vector from a legacy array, so 3 elements give a 3x1 matrix.
        /// </summary>
        public unsafe static Matrix ConvertMatrix(DoubleArray* legacyCMatrix)
        {
            Matrix result;
            int lines;
            int columns;

            columns = 1;
            lines = legacyCMatrix->nElems;
            

            // An empty array gives a 0x0 matrix, not 0x1.
            if (lines == 0)
                return new Matrix(0, 0);

            result = new Matrix(lines, columns);


            // Carrega os valores

            for (int i = 0; i < lines; i++)
            {
                // Dereferencing copies the double, so the matrix holds no reference into legacy
                // memory.
                double* valueLegacy = legacyCMatrix->Get_element(i);
                result[i, 0] = *valueLegacy;
            }            

            return result;
        }

        /// <summary>
        /// Gets the value of legacy variable "value" which can be double.Infinity or double.NaN
        /// </summary>
        /// <param name="legacyValue"></param>
        /// <returns></returns>
        public static double GetValue(double legacyValue)
        {
            // Infinities of either sign, NaN and anything at or above 9.0E10 are treated as
            // undefined and replaced by the FAR value. For example, 9.0E10 becomes FAR and
            // 89999999999.9 is kept.
            if (Double.IsInfinity(legacyValue) || Double.IsNaN(legacyValue))
                return CPConstants.GetFARValue();

            if (legacyValue >= 90000000000)
                return CPConstants.GetFARValue();
            else
                return legacyValue;
        }

        /// <summary>
        /// Gets the value of legacy variable "value" which can be double.Infinity or double.NaN
        /// </summary>
        /// <param name="legacyValue"></param>
        /// <returns></returns>
        public static double? GetValueNullable(double legacyValue)
        {
            if (Double.IsInfinity(legacyValue) || Double.IsNaN(legacyValue))
                return null;


            // Rounding to 4 decimals only affects the test, not the returned value. A value within
            // 0.00005 below the limit, such as 89999999999.99996, rounds to 90000000000 and
            // becomes null. GetValue compares the unrounded value instead.
            double testValue = Math.Round(legacyValue, 4);
            if (testValue >= 90000000000)
                return null;
            else
                return legacyValue;
        }

        /// <summary>
        /// Removes the extension of file and gets the name
        /// </summary>
        /// <param name="fileName">The file name with extension</param>
        /// <returns></returns>
        public static string RemoveExtension(string fileName)
        {            
            // Only the last dot counts, so "a.b.pnt" gives "a.b". A null name throws.
            int pos = fileName.LastIndexOf(".");
            if (pos < 0)
                return fileName;
            return fileName.Substring(0,pos);
        }

        /// <summary>
        /// Gets the current file extension
        /// </summary>
        /// <param name="ctype"></param>
        /// <returns></returns>
        public static string GetExtension(ConvertionType ctype)
        {
            // Several kinds share an extension, such as ".pnt" for four kinds, so an extension
            // alone cannot identify the kind.
            switch (ctype)
            {
                case ConvertionType.Geodetic:
                case ConvertionType.UTM:
                case ConvertionType.Traverses:
                case ConvertionType.Coordinates:
                    return ".pnt";
                case ConvertionType.FieldBook:
                case ConvertionType.Cartesian:
                    return ".geo";               
                case ConvertionType.Drawing:
                case ConvertionType.Topographic:
                    return ".cad";
                case ConvertionType.Roads:
                    return ".irr";
                case ConvertionType.HorizontalAlignment:
                    return ".pol";
                case ConvertionType.VerticalAlignment:
                    return ".stq";
                case ConvertionType.Earthworks:
                    return ".dso";
                case ConvertionType.Sections:
                    return ".sec";
                case ConvertionType.RadialShots:
                    return ".grd";                          
            }

            // Every named kind is handled above, so this is reached only for integer values
            // outside the enumeration.
            return string.Empty;
        }

        /// <summary>
        /// Gets the extension of file
        /// </summary>
        /// <param name="fileName">The file name with extension</param>
        /// <returns>The extension</returns>
        public static string GetExtension(string fileName)
        {
            int pos = fileName.LastIndexOf(".");
            if (pos < 0)
                return string.Empty;
            // The result includes the dot, for example "survey.pnt" gives ".pnt". This matches the
            // format returned by GetExtension(ConvertionType), so the two can be compared
            // directly.
            return fileName.Substring(pos);
        }

    }
}
