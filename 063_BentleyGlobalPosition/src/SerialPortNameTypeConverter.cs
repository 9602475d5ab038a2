namespace Bentley.GlobalPosition
    {
    using System;

    using Bentley.ECObjects.Instance;
    using Bentley.ECObjects.UI;
    using System.IO.Ports;

    /// <summary>
    ///     Type Converter that allows the display and enumeration of valid com ports
    /// </summary>
    class SerialPortNameTypeConverter : ECSimpleListTypeConverter
        {
        #region ECSimpleListTypeConverter implementation

        /// <summary>
        ///     Method to get all available serial ports
        /// </summary>
        /// <param name="propVal">The property currently in focus</param>
        /// <param name="propertyDescriptor">The property descriptor that currently has focus</param>
        /// <returns></returns>
        protected override ECStandardValueMemberArray GetStandardValueMemberArray(IECPropertyValue propVal, ECEnumerablePropertyDescriptor propertyDescriptor)
            {
            ECStandardValueMemberArray members = new ECStandardValueMemberArray();

            // Get the list of returned COM port names on the system.
            string[] ports = System.IO.Ports.SerialPort.GetPortNames();
            int saveValue = propVal.IntValue;
            bool gotSaveValue = false;

            // It's okay if this is empty; the person just shouldn't be authoring anything until they can get it sorted out.
            // We don't want the property grid to throw up a hissy fit because nothing's there.
            const string AllPossibleNumbers = "0123456789";
            foreach (string portCandidate in ports)
                {
                int posNum;
                // Numbers are taken from the first to the last digit, so "COM12" gives 12; names
                // without digits are skipped.
                if (-1 == (posNum = portCandidate.IndexOfAny (AllPossibleNumbers.ToCharArray ())))
                    {
                    continue;
                    }
                int posNumEnd;
                if (-1 == (posNumEnd = portCandidate.LastIndexOfAny (AllPossibleNumbers.ToCharArray ())))
                    {
                    continue;
                    }

                string intPiece = portCandidate.Substring (posNum, posNumEnd - posNum + 1);

                int value = System.Int32.Parse (intPiece);
                // Ports above 99 are left out of the list.
                if (value <= 99)            // So as not to break GPSLib
                    {
                    // The label drops anything after the last digit, so a trailing suffix is not
                    // shown.
                    members.Add (new ECStandardValueMember (portCandidate.Substring (0, posNumEnd + 1), value));
                    if (value == saveValue)
                        {
                        gotSaveValue = true;
                        }
                    }
                }

            // The user may be working off-line
            if (false == gotSaveValue)
                {
                members.Add (new ECStandardValueMember (String.Format ("COM{0}", saveValue), saveValue));
                }

            return members;
            }

        #endregion
        }
    }
