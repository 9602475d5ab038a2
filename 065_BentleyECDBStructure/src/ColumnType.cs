/*
 * Describes a column's data type as a DbType plus maximum length, precision and scale, maps it to
 * a .NET type, and converts values to that type. Each setter forwards a change notice to the
 * owning Column once SetColumn has linked one. WriteXml and ReadXml store the type as a Type
 * element whose attributes leave out zero values. FullDescription and Compare both reuse WriteXml,
 * so two types are judged by their serialized text. The Type property drives ConvertValue, so
 * changing DbType, Precision or Scale also changes how incoming values are converted.
 */
using System;
using System.Data;
using System.Xml;
using System.IO;
using System.Xml.Schema;


namespace Bentley.EC.DBStructure
    {
        public class ColumnType
            {
                #region Constants

                /// <summary>
                /// These element and attribute names are shared by WriteXml and ReadXml, so
                /// renaming one makes previously written XML unreadable.
                /// </summary>
                private const string _TypeTag      = "Type";
                private const string _DbTypeAttr   = "dbType";
                private const string _MaxLengthAttr = "maxLength";
                const string _PrecisionAttr = "precision";
                const string _ScaleAttr = "scale";

                #endregion

                #region member variables
                private Column _column; //column owning this type
                #endregion

                /// <summary>
                /// Until this link is made, NotifyModified has nowhere to forward, and changes made
                /// through the setters go unreported.
                /// </summary>
                internal void SetColumn(Column column)
                    {
                        _column = column;
                    }

                /// <summary>
                /// returns the C# type for data type of this ColumnType
                /// </summary>
                public Type Type
                    {
                        get
                            {
                                // The mapping depends on Precision and Scale as well as DbType, so
                                // the same DbType can yield different .NET types.
                                switch (_dbType)
                                    {
                                        case DbType.AnsiString:
                                        case DbType.String:
                                        case DbType.AnsiStringFixedLength:
                                        case DbType.StringFixedLength:
                                            return   typeof(string);
                                        case DbType.Boolean:
                                            return typeof(bool);
                                        case DbType.Byte:
                                            return typeof(byte);
                                        case DbType.SByte:
                                            return typeof(sbyte);
                                        case DbType.Int16:
                                            return typeof(short);
                                        case DbType.UInt16:
                                            return typeof(ushort);
                                        case DbType.Int32:
                                            return typeof(int);
                                        case DbType.UInt32:
                                            return typeof(uint);
                                        case DbType.Int64:
                                            return typeof(long);
                                        case DbType.UInt64:
                                            return typeof(ulong);
                                        case DbType.Single:
                                            return typeof(float);
                                        case DbType.Double:
                                            return typeof(double);
                                        case DbType.Decimal:
                                        case DbType.VarNumeric:
                                            // A precision of 0 means none was given, since ReadXml
                                            // turns a missing attribute into 0. Such a Decimal
                                            // maps to double rather than decimal, so a Decimal
                                            // column read without a precision attribute converts
                                            // values to double.
                                            if (Precision == 0)
                                                {
                                                    return typeof(double);
                                                }
                                            else if (Scale == 0)
                                                {
                                                    // With scale 0 the narrowest integral type that can
                                                    // hold the digits is chosen. For example, precision
                                                    // 1 gives bool, 2 gives byte, 4 gives short, 9
                                                    // gives int and 18 gives long. Anything wider gives
                                                    // decimal.
                                                    if (Precision == 1)
                                                        return typeof(bool);
                                                    else if (Precision <= 2)
                                                        return typeof(byte);
                                                    else if (Precision <= 4)
                                                        return typeof(short);
                                                    else if (Precision <= 9)
                                                        return typeof(int);
                                                    else if (Precision <= 18)
                                                        return typeof(long);
                                                    else
                                                        return typeof(decimal);
                                                }
                                            else
                                                return typeof(decimal);
                                        case DbType.Currency:
                                            return typeof(decimal);
                                        case DbType.Date:
                                        case DbType.DateTime:
                                        case DbType.Time:
                                            return typeof(DateTime);
                                        case DbType.Binary:
                                            return typeof(byte[]);
                                        case DbType.Guid:
                                            return typeof(Guid);
                                        // Any DbType not listed above, such as Object, Xml,
                                        // DateTime2 or DateTimeOffset, falls back to string.
                                        default:
                                            return typeof(string);
                                    }
                            }
                    }


                #region property = Precision
                /// <summary>
                /// Precision
                /// Gets or sets the value
                /// </summary>
                public int Precision
                    {
                        get
                            {
                                return (_precision);
                            }
                        set
                            {
                                // Every public setter follows this pattern: store the field, then
                                // notify the owner. ReadXml bypasses it for most fields.
                                _precision = value;
                                NotifyModified();
                            }
                    }
                private int _precision;
                #endregion
                #region property = Scale
                /// <summary>
                /// Scale
                /// Gets or sets the value
                /// </summary>
                public int Scale
                    {
                        get
                            {
                                return (_scale);
                            }
                        set
                            {
                                _scale = value;
                                NotifyModified();
                            }
                    }
                private int _scale;
                #endregion
                #region property = DbType
                /// <summary>
                /// DbType
                /// Gets or sets the value
                /// </summary>
                public DbType DbType
                    {
                        get
                            {
                                return (_dbType);
                            }

                        set
                            {
                                _dbType = value;
                                NotifyModified();
                            }
                    }
                private DbType _dbType;
                #endregion
                #region property = FullDescription
                /// <summary>
                /// FullDescription
                /// Gets the value
                /// </summary>
                public string FullDescription
                    {
                        get
                            {
                                // The text is exactly what WriteXml produces, the same form
                                // Compare uses for equality.
                                System.IO.StringWriter stringWriter = new System.IO.StringWriter();
                                System.Xml.XmlTextWriter writer = new System.Xml.XmlTextWriter(stringWriter);

                                WriteXml(writer);
                                return (stringWriter.ToString());
                            }
                    }
                #endregion

                /// <summary>
                /// Only Decimal, VarNumeric and Currency write precision and scale to XML. For every
                /// other DbType those values are dropped when saving.
                /// </summary>
                public bool HavePrecision()
                    {
                        if (DbType == DbType.Decimal ||
                                DbType == DbType.VarNumeric ||
                                DbType == DbType.Currency)
                            {
                                return true;
                            }
                        return false;
                    }

                #region property = DbTypeStr
                /// <summary>
                /// DbTypeStr
                /// Gets the value
                /// </summary>
                public string DbTypeStr
                    {
                        get
                            {
                                // The name of the enum member, such as "Int32". This is the same
                                // text WriteXml stores in the dbType attribute.
                                return (_dbType.ToString());
                            }
                        set
                            {
                                // Enum.Parse here is case-sensitive. It accepts a member name or a
                                // numeric string and throws ArgumentException for anything else,
                                // leaving the old value in place.
                                _dbType = (DbType)Enum.Parse(typeof(DbType), value);
                                NotifyModified();
                            }
                    }
                #endregion
                #region property = MaxLength
                /// <summary>
                /// MaxLength
                /// Gets or sets the value
                /// </summary>
                public int MaxLength
                    {
                        get
                            {
                                return (_maxLength);
                            }
                        set
                            {
                                _maxLength = value;
                                NotifyModified();
                            }
                    }

				private int _maxLength;
                #endregion



                #region Methods

                /// <summary>
                /// Does nothing while no owning column is set.
                /// </summary>
                private void NotifyModified()
                    {
                        if (_column != null)
                            {
                                _column.NotifyModified();
                            }
                    }


                protected internal void WriteXml(System.Xml.XmlWriter writer)
                    {
                        // For example, a Decimal with precision 10 and scale 2 writes a Type
                        // element with dbType="Decimal", precision="10" and scale="2". An Int32
                        // with MaxLength 0 writes only dbType.
                        writer.WriteStartElement(_TypeTag);
                        writer.WriteAttributeString(_DbTypeAttr, DbType.ToString());

                        // A zero or negative length is left out, and ReadXml reads a missing
                        // length back as 0. A negative length therefore does not survive a round
                        // trip.
                        if (MaxLength > 0)
                            writer.WriteAttributeString(_MaxLengthAttr, MaxLength.ToString());

                        // Precision and scale are written only for the numeric types, and then
                        // only when positive, so a round trip resets them to 0 for every other
                        // DbType.
                        if (HavePrecision())
                            {
                                if (Precision > 0)
                                    writer.WriteAttributeString(_PrecisionAttr, Precision.ToString());

                                if (Scale > 0)
                                    writer.WriteAttributeString(_ScaleAttr, Scale.ToString());
                            }

                        writer.WriteEndElement();
                    }


                /// <summary>
                /// Assigning DbType through the property raises one change notice. The other three
                /// values are set straight into their fields, so they raise none.
                /// </summary>
                protected internal void ReadXml(XmlReader reader)
                    {
                        XmlHelper.CheckNodeName(reader, _TypeTag);
                        // An unknown dbType name makes Enum.Parse throw ArgumentException before
                        // any other field is changed.
                        DbType = (DbType)Enum.Parse(typeof(DbType), XmlHelper.GetAttribute(reader, _DbTypeAttr, true));

                        // All attributes are read while the reader is still on the Type element,
                        // before GoToNextTag moves it on. A missing attribute becomes 0, and
                        // non-numeric text makes int.Parse throw FormatException.
                        string maxL = reader.GetAttribute(_MaxLengthAttr);
                        _maxLength = maxL != null ? int.Parse(maxL) : 0;

                        string p = reader.GetAttribute(_PrecisionAttr);
                        _precision = p != null ? int.Parse(p) : 0;

                        string s = reader.GetAttribute(_ScaleAttr);
                        _scale = s != null ? int.Parse(s) : 0;
                        XmlHelper.GoToNextTag(reader);
                    }

                /// <summary>
                /// Two types are equal when their XML forms match. Precision and scale therefore
                /// count only for Decimal, VarNumeric and Currency, and zero values match absent
                /// ones. Both arguments must be non-null.
                /// </summary>
                public static bool Compare(ColumnType t1, ColumnType t2)
                    {
                        // Each type gets its own writer, so the two serializations cannot run into
                        // each other.
                        string xml1, xml2;
                        System.IO.StringWriter stringWriter1 = new System.IO.StringWriter();
                        System.Xml.XmlTextWriter writer1 = new System.Xml.XmlTextWriter(stringWriter1);
                        t1.WriteXml(writer1);
                        xml1 = stringWriter1.ToString();

                        System.IO.StringWriter stringWriter2 = new System.IO.StringWriter();
                        System.Xml.XmlTextWriter writer2 = new System.Xml.XmlTextWriter(stringWriter2);
                        t2.WriteXml(writer2);
                        xml2 = stringWriter2.ToString();

                        // An ordinal string comparison. For example, MaxLength values of -5 and 0
                        // both leave the attribute out and so compare equal, while "String" and
                        // "AnsiString" differ.
                        return xml1.Equals(xml2);
                    }

                /// <summary>
                /// Convert a value that may have the wrong type into one that 
                /// matches our column type.
                /// </summary>
                /// <param name="valueWithIncorrectType"></param>
                /// <returns></returns>
                public object ConvertValue(object valueWithIncorrectType)
                    {
                        // A null value stays null whatever the column type.
                        if (valueWithIncorrectType == null)
                            {
                                return null;
                            }
                        Type type = Type;
                        // Every string-mapped DbType, including the default branch, accepts any
                        // value through ToString.
                        if (type.Equals(typeof(string)))
                            return valueWithIncorrectType.ToString();
                        // The value's text must be in a Guid format, or the Guid constructor
                        // throws FormatException.
                        if ( type.Equals(typeof(Guid)))
                            return new Guid(valueWithIncorrectType.ToString());
                        // Binary values are returned as given, with no check that they really are
                        // a byte array.
                        if (type.Equals(typeof(byte[])))
                            return valueWithIncorrectType;
                        // A few special cases: a boolean given as text maps to an int column as one (true) or zero (false).
                        if (type.Equals(typeof(int)) && valueWithIncorrectType is string && (string)valueWithIncorrectType == bool.TrueString)
                            {
                                // The check against bool.TrueString ("True") is case-sensitive.
                                // For example, a Decimal column with precision 9 and scale 0 maps
                                // to int, so "True" becomes 1 while "true" falls through to
                                // Convert.ChangeType and fails there.
                                return 1;
                            }
                        if (type.Equals(typeof(int)) && valueWithIncorrectType is string && (string)valueWithIncorrectType == bool.FalseString)
                            {
                                return 0;
                            }
                        // The Convert class is geared towards base .NET types.
                        return Convert.ChangeType(valueWithIncorrectType, Type);
                    }

                #endregion //Methods

            }
    }
