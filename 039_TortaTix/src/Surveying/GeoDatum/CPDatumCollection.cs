/*
 * Keeps the geodetic datums as a bindable list and stores them in a binary file holding a version
 * byte, an Int32 count and each datum's own serialized form. Load reads the file when it exists
 * and otherwise supplies five built-in datums; Save writes the list, adding those defaults first
 * when it is empty. Lookups go by Guid or by name, with names compared ignoring case.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SysaNix;

namespace TortaTix.Surveying.GeoDatum
{
    public class CPDatumCollection : BindingList<CPDatum>
    {
        #region Construtores
        public CPDatumCollection()
        { }

        // Construtor estático
        static CPDatumCollection()
        {
            // Runs once per process, before the class is first used, so the legacy name table is
            // ready for every instance.
            LoadLegacyDatumsTable();
        }
        #endregion

        #region Propriedades, Atributos e Campos (Campos Estáticos)
        /// <summary>
        /// SerializeIn overwrites this with the version byte it reads, so SerializeOut writes back
        /// the version the collection was loaded with.
        /// </summary>
        private byte classVersion = 1;

        // Tabela de datums legada
        static private CPHashTable legacyDatums;
        #endregion

        #region Métodos Públicos
        public CPDatum FindByGuid(Guid guid)
        {
            return this.FirstOrDefault(datum => datum.Guid == guid);
        }

        /// <summary>
        /// A blank name fails; otherwise the trimmed name must differ, ignoring case, from every
        /// other datum's, told apart by Guid, so " sad-69 " fails while another datum is named
        /// "SAD-69" but a datum may keep its own name.
        /// </summary>
        public bool IsNameValid(CPDatum datum, string newName)
        {
            if (newName.Trim().Length == 0) 
                return false;

            CPDatum cstr = this.FirstOrDefault(d => d.Guid != datum.Guid && 
                                           d.Name.Trim().ToLower() == newName.Trim().ToLower());
            return cstr == null;
        }

        /// <summary>
        /// Unlike IsNameValid, nothing is trimmed, so surrounding spaces prevent a match;
        /// currentDatum is null whenever false is returned.
        /// </summary>
        public bool FindByName(string datumName, out CPDatum currentDatum)
        {
            CPDatum cstr = this.FirstOrDefault(d =>
                                 String.Compare(datumName.ToLower(), d.Name.ToLower()) == 0);

            currentDatum = cstr;
            return null != currentDatum;
        }

        /// <summary>
        /// A blank value returns false at once; otherwise the name is matched ignoring case but not
        /// trimmed.
        /// </summary>
        public bool Contains(string value)
        {
            if (value.Trim() == String.Empty)
                return false;

            CPDatum cstr = this.FirstOrDefault(d => 
                               String.Compare(d.Name.ToLower(), value.ToLower()) == 0);

            return cstr != null;
        }

        /// <summary>
        /// Maps older datum names to the Guids of the built-in datums; "WGS84" maps to the same
        /// Guid as the datum named WGS84-G873.
        /// </summary>
        private static void LoadLegacyDatumsTable()
        {
            legacyDatums = new CPHashTable(1);

            legacyDatums.Add("Córrego Alegre", CPDatum.GuidCorregoAlegre);
            legacyDatums.Add("SAD-69", CPDatum.GuidSAD69);
            legacyDatums.Add("SIRGAS2000", CPDatum.GuidSIRGAS2000);
            legacyDatums.Add("WGS84", CPDatum.GuidWGS84_G873);
        }

        /// <summary>
        /// Each default gets a fixed Guid, so Guid lookups find it across sessions; calling this
        /// twice adds every Guid twice.
        /// </summary>
        public void AddDefaultData()
        {
            CPDatum datum;
            datum = new CPDatum("Córrego Alegre", "", 
                                6378388.0, 297.000745015, 206.05, -168.28, 3.82);
            datum.Guid = CPDatum.GuidCorregoAlegre;
            this.Add(datum);

            datum = new CPDatum("SAD-69", "", 6378160.0, 298.25000004356, 67.35, -3.88, 38.22);
            datum.Guid = CPDatum.GuidSAD69;
            this.Add(datum);

            datum = new CPDatum("SIRGAS2000", "", 6378137.0, 298.257222101, 0.0, 0.0, 0.0);
            datum.Guid = CPDatum.GuidSIRGAS2000;
            this.Add(datum);

            datum = new CPDatum("WGS84-G873", "G873", 6378137.0, 298.257223563, 0.48, 0.49, -0.3);
            datum.Guid = CPDatum.GuidWGS84_G873;
            this.Add(datum);

            datum = new CPDatum("WGS84-G1150", "G1150", 6378137.0, 298.257223563, 0.0, 0.0, 0.0);
            datum.Guid = CPDatum.GuidWGS84_G1150;
            this.Add(datum);
        }

        public static CPDatumCollection Load(string filename)
        {
            CPDatumCollection datumColl = new CPDatumCollection();

            // With no file the defaults exist only in memory until Save is called.
            if (!File.Exists(filename))
            {
                datumColl.AddDefaultData();
            }
            else
            {
                StreamReader sReader = new StreamReader(filename);
                BinaryReader binaryStream = new BinaryReader(sReader.BaseStream);

                // Datums are appended to the new, empty collection; a version byte other than 1
                // leaves it empty.
                datumColl.SerializeIn(binaryStream);

                sReader.Close();
            }

            return datumColl;
        }

        public bool Save(string filename)
        {
            FileStream fs = null;
            bool bSaved = false;

            try
            {
                // An empty list is never written: the defaults are added first, so the next Load
                // gets them back.
                if (this.Count == 0)
                {
                    this.AddDefaultData();
                }

                fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
                BinaryWriter binaryStream = new BinaryWriter(fs);

                this.SerializeOut(binaryStream);

                bSaved = true;
            }
            catch (Exception ex)
            {
                // Any failure is reported to the user and Save returns false instead of throwing.
                CPUserMessage.Show(ex.Message, MessageType.Error);
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

            return bSaved;
        }
        #endregion

        #region Métodos e Funções de Entrada e Saída de dados
        /// <summary>
        /// Existing items are kept and the datums read are added after them, in file order.
        /// </summary>
        public void SerializeIn(BinaryReader binaryStream)
        {
            classVersion = binaryStream.ReadByte();

            if (classVersion == 1)
            {
                int total = binaryStream.ReadInt32();

                for (int i = 0; i < total; i++)
                {
                    CPDatum oDatum = new CPDatum();
                    oDatum.SerializeIn(binaryStream);

                    Add(oDatum);
                }
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(classVersion);
            binaryStream.Write(Count);

            foreach (CPDatum oDatum in this)
            {
                oDatum.SerializeOut(binaryStream);
            }
        }
        #endregion
    }
}
