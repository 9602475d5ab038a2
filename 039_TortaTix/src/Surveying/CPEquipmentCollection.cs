/*
 * Keeps the list of known instruments as a BindingList and offers lookups by type and serial
 * number, by Guid and by full equality. Validation helpers check that a proposed name or serial
 * number is not blank and is not used by another item, ignoring case and surrounding spaces. Load
 * and Save move the list to and from a binary file made of an Int32 count followed by each item's
 * own serialized data. Load falls back to a single generic entry when the file is missing, and
 * Save adds that entry when the list is empty.
 */
using System;
using System.Linq;
using System.IO;
using System.ComponentModel;

namespace TortaTix.Surveying
{
    public class CPEquipmentCollection : BindingList<CPEquipment>
    {
        public CPEquipmentCollection()
            :base()
        {
        }

        /// <summary>
        /// Returns the first match or null; serial numbers are compared trimmed and upper-cased, so
        /// " ab12 " finds "AB12".
        /// </summary>
        public CPEquipment FindByTypeAndSerial(EquipmentType type, String serialNumber)
        {
            return this.FirstOrDefault((e) => e.EquipmentType == type && e.SerialNumber.Trim().ToUpper() == serialNumber.Trim().ToUpper());            
        }

        public CPEquipment FindByGuid( Guid guid )
        {
            return this.FirstOrDefault((e) => e.Guid == guid);
        }

        public bool IsNameValid(CPEquipment equipment, String newName)
        {
            if (newName.Trim().Length == 0)
                return false;

            // Skipping the item with the same Guid lets an item keep its own current name.
            CPEquipment eqp = this.FirstOrDefault((e) => e.Guid != equipment.Guid && e.Name.Trim().ToUpper() == newName.Trim().ToUpper());                                        
            return ( eqp == null );
        }

        public bool IsSerialNumberValid(CPEquipment equipment, String newSerialNumber)
        {
            if (newSerialNumber.Trim().Length == 0 )
                return false;

            CPEquipment eqp = this.FirstOrDefault((e) => e.Guid != equipment.Guid && e.SerialNumber.Trim().ToUpper() == newSerialNumber.Trim().ToUpper());       
            return ( eqp == null );
        }

        /// <summary>
        /// Returns the first item that IsEqual accepts, or null, rather than a bool.
        /// </summary>
        public CPEquipment Contains(CPEquipment eqp)
        {
            return this.FirstOrDefault((e) => e.IsEqual(eqp));            
        }

        public bool Contains(String value)
        {
            // Blank text is never counted as present; otherwise names are compared lower-cased but
            // without trimming.
            if (value.Trim() == String.Empty)
                return false;

            CPEquipment result = this.FirstOrDefault((e) => String.Compare( e.Name.ToLower(), value.ToLower()) == 0);
            return ( result != null );
        }

        public void AddDefaultData()
        {
            CPEquipment eqp = new CPEquipment();
            eqp.Name = CPSurveyingStringTable.Generic_Total_Station;
            eqp.SerialNumber = CPSurveyingStringTable.Default;
            eqp.Description = CPSurveyingStringTable.Generic_Total_Station_Description;
            eqp.Guid = CPEquipment.GuidDefault;
            Add(eqp);
        }

        public static CPEquipmentCollection Load(String filename)
        {
            CPEquipmentCollection eqpCol = new CPEquipmentCollection();

            // A missing file yields a collection holding only the default entry, while an existing
            // file is read as stored with no default added.
            if( File.Exists( filename) == false  )
            {
                eqpCol.AddDefaultData();
                return eqpCol;
            }

            StreamReader streamReader = new StreamReader(filename);
            BinaryReader binaryStream = new BinaryReader(streamReader.BaseStream);

            eqpCol.SerializeIn(binaryStream);
            streamReader.Close();

            return eqpCol;
        }

        public bool Save(String filename)
        {
            FileStream fileStream = null;
            // Any exception while creating or writing the file leaves res false, and the finally
            // block still closes the stream.
            bool res = false;
            try
            {
                // Saving an empty list first adds the default entry to this collection itself, so
                // the file always holds at least one item.
                if( Count == 0 )
                {
                    AddDefaultData();
                }

                fileStream = new FileStream(filename, FileMode.Create, FileAccess.Write);
                BinaryWriter binaryStream = new BinaryWriter(fileStream);

                SerializeOut(binaryStream);
                res = true;                
            }
            catch (Exception)
            {                
            }
            finally
            {
                if( fileStream != null )
                    fileStream.Close();
            }

            return res;
        }

        /// <summary>
        /// Appends to whatever the collection already holds; Load calls it on a new, empty
        /// collection.
        /// </summary>
        public void SerializeIn(BinaryReader binaryStream)
        {
            int count  = binaryStream.ReadInt32();
            for( int i = 0; i < count ; i++ )
            {
                CPEquipment eqp = new CPEquipment();
                eqp.SerializeIn(binaryStream);
                Add(eqp);
            }
        }

        public void SerializeOut(BinaryWriter binaryStream)
        {
            binaryStream.Write(Count);
            foreach (CPEquipment eqp in this)
            {
                eqp.SerializeOut(binaryStream);
            }
        }
    }
}
