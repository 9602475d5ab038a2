using System;
using System.IO.Ports; //for Serial Port communications
using System.Text; //for use of StringBuilder in ByteToHex function
using System.Windows;

namespace SysaNix
{
    /// <summary>
    /// Wraps one SerializePort. Settings are held as plain values and applied to the port only when
    /// OpenPort is called.
    /// </summary>
    public class CPCommunicationManager
    {
        #region enum

        public enum TransmissionType
        {
            Text,
            Hex
        }
        #endregion

        #region  properties
        public int BaudRate { get; set; }
        public string Parity { get; set; }
        public string StopBits { get; set; }
        public int DataBits { get; set; }
        public string PortName { get; set; }
        public TransmissionType CurrentTxType { get; set; }
        #endregion

        #region local variables
        public SerialPort commPort = new SerialPort(); //COM port I/O
	    #endregion

        #region Constructor
        /// <summary>
        /// par and sBits must be member names of System.IO.Ports.Parity and StopBits, such as
        /// "None" or "One", because OpenPort parses them by name.
        /// </summary>
        public CPCommunicationManager(int baud, string par, string sBits, int dBits, string portname)
        {
            BaudRate = baud;
            Parity = par;
            StopBits = sBits;
            DataBits = dBits;
            PortName = portname;
        }

        public CPCommunicationManager()
        {
            BaudRate = 9600;
            Parity = "None";
            StopBits = "One";
            DataBits = 8;
            PortName = "COM1";
        }
        #endregion

        /// <summary>
        /// Opens a serial port with current settings.
        /// </summary>
        /// <returns>Boolean: true if port could be opened</returns>
        public bool OpenPort()
        {
            // Any failure, such as an unknown enum name or a port already in use, is shown to the
            // user and returned as false instead of being thrown.
            try
            {
                // Open the selected com port, if it is open, first close it
                if (commPort.IsOpen)
                    commPort.Close();

                commPort.BaudRate = BaudRate;
                commPort.DataBits = DataBits;
                commPort.StopBits = (System.IO.Ports.StopBits)Enum.Parse(typeof(System.IO.Ports.StopBits), StopBits);
                commPort.Parity = (System.IO.Ports.Parity)Enum.Parse(typeof(System.IO.Ports.Parity), Parity);
                commPort.PortName = PortName;
                commPort.Encoding = Encoding.Default; //needed to transfer characters such as ^A
                commPort.Open();

                return true; //port opening is successful; return true
            }
            catch (Exception ex)
            {
                CPUserMessage.Show(MessageType.Error + " - " + ex.Message, MessageType.Message);
                return false; //show failure on port opening by returning false
            }
        }

        /// <summary>
        /// The port is closed first because new settings only take effect at the next OpenPort.
        /// </summary>
        public void SetCommParameters(CPCommParameters parms)
        {
            if (commPort.IsOpen)
                commPort.Close();

            BaudRate = parms.BaudRate;
            // This relies on CPParity member names matching System.IO.Ports.Parity names, because
            // OpenPort parses this string.
            Parity = parms.Parity.ToString();
            // Stop bit values other than 0, 1 or 2 fall through to OnePointFive. For example
            // PortNumber 3 gives "COM3".
            if (parms.StopBit == 0)
                StopBits = "None";
            else if (parms.StopBit == 1)
               StopBits = "One";
            else if (parms.StopBit == 2)
               StopBits = "Two";

            else
                StopBits = "OnePointFive";

            DataBits = parms.DataBits;
            PortName = "COM" + parms.PortNumber.ToString();
        }



        #region write related
        public void SetReceiveThreshold(int nBytes)
        {
           // The DataReceived event is raised once this many bytes are waiting in the buffer.
           this.commPort.ReceivedBytesThreshold = nBytes;
        }
        private void Write(char ch)
        {
            char[] buffer = new char[1];
            buffer[0] = ch;
            commPort.Write(buffer, 0, 1);


        }
        private void Write(string oszString)
        {
            commPort.Write(oszString);  
        }
        #endregion

        #region port control

        public void SetXON()
        {
            char[] buffer = new char[1];
            // 0x11 is the ASCII DC1 (XON) control character, sent to resume flow.
            buffer[0] = (char)0x11;
            commPort.Write(buffer, 0, 1);

        }
        public void SetXOFF()
        {
            char[] buffer = new char[1];
            // 0x13 is the ASCII DC3 (XOFF) control character, sent to pause flow.
            buffer[0] = (char)0x13;
            commPort.Write(buffer, 0, 1);

        }
        public bool SetBreak(bool bState)
        {
            this.commPort.BreakState = bState;
            if (this.commPort.BreakState == bState)
                return true;
            else
                return false;
        }

        #endregion

        #region Conversion related

        /// <summary>
        /// Converts a string representation of bytes into hex values.
        /// </summary>
        /// <param name="msg">The message in string format that will be converted.</param>
        /// <returns>Byte[]</returns>
        private byte[] HexToByte(string msg)
        {
            //remove any spaces from the string
            msg = msg.Replace(" ", "");
            //create a byte array the length of the string divided by 2
            byte[] comByte = new byte[msg.Length / 2];
            // The input needs an even number of hex digits once spaces are removed. For example
            // "0A FF" gives {0x0A, 0xFF}.
            for (int i = 0; i < msg.Length; i += 2)   //loop through the length of the provided string
                //convert each set of 2 characters to a byte and add to the array
                comByte[i / 2] = Convert.ToByte(msg.Substring(i, 2), 16);

            //return the finished byte array of values
            return comByte;
        }

        /// <summary>
        /// Converts an array of bytes into a formatted. hex string.
        /// </summary>
        /// <param name="comByte">The array of bytes that will be converted.</param>
        /// <returns>String</returns>
        private string ByteToHex(byte[] comByte)
        {
            //create a new StringBuilder object
            StringBuilder builder = new StringBuilder(comByte.Length * 3);
            //loop through the length of the provided byte array
            foreach (byte data in comByte)
            {  //convert the byte to a string and add to the stringbuilder
                // Each byte becomes two digits and a space, so {10, 255} gives "0A FF ".
                builder.Append(Convert.ToString(data, 16).PadLeft(2, '0').PadRight(3, ' '));
            }

            //return the converted value
            return builder.ToString().ToUpper();
        }

        #endregion
    }
}
