/*
 * Holds serial-link settings and writes or reads them as five Int32 values in a fixed order. The
 * two shorter constructors fill in 9600 baud, 8 data bits, no parity and 1 stop bit.
 */
using System.IO;

namespace SysaNix
{
    public class CPCommParameters : CPObject
    {
        public int PortNumber { get; set; }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public CPParity Parity { get; set; }
        public int StopBit { get; set; }
 
        public CPCommParameters() : base()
        {
            BaudRate = 9600;
            DataBits = 8;
            Parity = CPParity.None;
            StopBit = 1;      
        }

        public CPCommParameters(int port) : base()
        {
            PortNumber = port;
            BaudRate = 9600;
            DataBits = 8;
            Parity = CPParity.None;
            StopBit = 1;
        }

        /// <summary>
        /// Copies the five settings only; base() gives the copy a new Guid and a default CPObject
        /// state.
        /// </summary>
        public CPCommParameters(CPCommParameters param) : base()
        {
            PortNumber = param.PortNumber;
            BaudRate = param.BaudRate;
            DataBits = param.DataBits;
            Parity = param.Parity;
            StopBit = param.StopBit;
        }

        public CPCommParameters(int port, int baud, int databits, CPParity prt, int stopbits) : base()
        {
            PortNumber = port;
            BaudRate = baud;
            DataBits = databits;
            Parity = prt;
            StopBit = stopbits;
        }

        /// <summary>
        /// Reads the fields in the order SerializeOut writes them. Because base is not called, it
        /// reads no version, type or Guid header, unlike CPObject.SerializeIn.
        /// </summary>
        public override void SerializeIn(BinaryReader binStream)
        {
            PortNumber = binStream.ReadInt32();
            BaudRate = binStream.ReadInt32();
            DataBits = binStream.ReadInt32();
            Parity = (CPParity)binStream.ReadInt32();
            StopBit = binStream.ReadInt32();
        }

        public override void SerializeOut(BinaryWriter binStream)
        {

            binStream.Write(PortNumber);
            binStream.Write(BaudRate);
            binStream.Write(DataBits);
            binStream.Write((int)Parity);
            binStream.Write(StopBit);
        }
    }
}
