using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Bentley.GlobalPosition
    {
    /*-----------------------------------------------------------------------------------
    *  Commands sent to the device in a Pid_Command_Data packet.
    +----------------+---------------+---------------+---------------+---------------+----*/
    internal enum GarminCmdType : ushort
        {
        StartPvtData    = 49,
        StopPvtData     = 50,
        }

    /*-----------------------------------------------------------------------------------
    *  Position, velocity and time record (Garmin D800), packed as the device sends it.
    +----------------+---------------+---------------+---------------+---------------+----*/
    [StructLayout (LayoutKind.Sequential, Pack = 1)]
    internal struct PositionVelocityTimeData
        {
        public float    altitude;           // above the WGS 84 ellipsoid, meters
        public float    estimatedError;     // estimated position error, meters
        public float    northError;         // horizontal error, meters
        public float    upError;            // vertical error, meters
        public short    fixType;            // 0 unusable .. 5 differential 3D
        public double   timeOfWeek;         // seconds since the start of the week
        public double   posLat;             // radians
        public double   posLon;             // radians
        public float    velEast;            // meters per second
        public float    velNorth;
        public float    velUp;
        public float    undulation;         // height of the ellipsoid above mean sea level, meters
        public short    utcOffset;          // leap seconds between GPS time and UTC
        public int      day;                // days from 1989-12-31 to the start of the week
        }

    /*-----------------------------------------------------------------------------------
    *  One of the twelve channel records of a satellite data packet, packed as sent.
    +----------------+---------------+---------------+---------------+---------------+----*/
    [StructLayout (LayoutKind.Sequential, Pack = 1)]
    internal struct SatelliteData
        {
        public byte     prn;
        public short    elev;
        public byte     snr;
        public ushort   azmth;
        public byte     status;
        }

    [StructLayout (LayoutKind.Explicit, Pack = 1)]
    internal struct USBPacketData
        {
        [FieldOffset (0)] public PositionVelocityTimeData   pvtData;
        [FieldOffset (0)] public SatelliteData              satData;
        }

    /*-----------------------------------------------------------------------------------
    *  A Garmin USB packet: a 12-byte header (type, id and size, each in a 4-byte slot)
    *  followed by dataSize bytes of data.
    +----------------+---------------+---------------+---------------+---------------+----*/
    [StructLayout (LayoutKind.Explicit, Pack = 1)]
    internal struct USBPacket
        {
        [FieldOffset (0)]  public ushort        type;
        [FieldOffset (4)]  public ushort        commandID;
        [FieldOffset (8)]  public ushort        dataSize;
        [FieldOffset (12)] public USBPacketData data;
        }

    public partial class GarminUSBDevice
        {
        const ushort    USBProtocolLayer        = 0;
        const ushort    ApplicationLayer        = 20;
        const ushort    PidDataAvailable        = 2;
        const ushort    PidStartSession         = 5;
        const ushort    PidSessionStarted       = 6;
        const ushort    PidCommandData          = 10;
        internal const ushort BentleyRecordType       = 0x42;     // pause/resume marks written by the recorder
        internal const ushort BentleyPauseID          = 0x50;
        internal const ushort BentleyResumeID         = 0x52;
        const int       AsyncDataSize           = 64;
        const int       MaxBufferSize           = 4096;
        const uint      IOCTL_ASYNC_IN          = 0x00222140;
        const uint      IOCTL_USB_PACKET_SIZE   = 0x00222144;
        const uint      DIGCF_PRESENT           = 0x02;
        const uint      DIGCF_DEVICEINTERFACE   = 0x10;
        const uint      GENERIC_READ_WRITE      = 0xC0000000;
        const uint      OPEN_EXISTING           = 3;
        const uint      FILE_ATTRIBUTE_NORMAL   = 0x80;
        static Guid     s_garminUSBGuid         = new Guid ("2C9C45C2-8E7D-4C08-A12D-816BBAE722C0");

        [StructLayout (LayoutKind.Sequential)]
        struct DeviceInterfaceData
            {
            public int      cbSize;
            public Guid     interfaceClassGuid;
            public int      flags;
            public IntPtr   reserved;
            }

        [DllImport ("setupapi.dll", SetLastError = true)]
        static extern IntPtr SetupDiGetClassDevs (ref Guid classGuid, IntPtr enumerator, IntPtr parent, uint flags);
        [DllImport ("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiEnumDeviceInterfaces (IntPtr deviceInfoSet, IntPtr deviceInfoData, ref Guid interfaceClassGuid, uint memberIndex, ref DeviceInterfaceData interfaceData);
        [DllImport ("setupapi.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool SetupDiGetDeviceInterfaceDetail (IntPtr deviceInfoSet, ref DeviceInterfaceData interfaceData, IntPtr detailData, int detailDataSize, out int requiredSize, IntPtr deviceInfoData);
        [DllImport ("setupapi.dll", SetLastError = true)]
        static extern bool SetupDiDestroyDeviceInfoList (IntPtr deviceInfoSet);
        [DllImport ("kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern unsafe void* CreateFile (string fileName, uint access, uint share, IntPtr security, uint creation, uint flags, IntPtr template);
        [DllImport ("kernel32.dll", SetLastError = true)]
        static extern unsafe bool DeviceIoControl (void* device, uint ioControlCode, void* inBuffer, int inSize, void* outBuffer, int outSize, out int bytesReturned, IntPtr overlapped);
        [DllImport ("kernel32.dll", SetLastError = true)]
        static extern unsafe bool ReadFile (void* file, void* buffer, int size, out int bytesRead, IntPtr overlapped);
        [DllImport ("kernel32.dll", SetLastError = true)]
        static extern unsafe bool WriteFile (void* file, void* buffer, int size, out int bytesWritten, IntPtr overlapped);

        /*-----------------------------------------------------------------------------------
        *  Find the first Garmin USB device, open it, read its packet size and start a session.
        *  Throws a GPSException when no device is attached.
        +----------------+---------------+---------------+---------------+---------------+----*/
        internal unsafe void InitializeUSB (IGPSStatusReporter statusReporter)
            {
            m_USBDeviceHandle = (void*)(-1);
            IntPtr devInfo = SetupDiGetClassDevs (ref s_garminUSBGuid, IntPtr.Zero, IntPtr.Zero, DIGCF_PRESENT | DIGCF_DEVICEINTERFACE);
            try
                {
                DeviceInterfaceData interfaceData = new DeviceInterfaceData ();
                interfaceData.cbSize = Marshal.SizeOf (typeof (DeviceInterfaceData));
                if (!SetupDiEnumDeviceInterfaces (devInfo, IntPtr.Zero, ref s_garminUSBGuid, 0, ref interfaceData))
                    throw new GPSException (GetLocalizedString ("NoGarminUSBDevice"));

                int detailSize;
                SetupDiGetDeviceInterfaceDetail (devInfo, ref interfaceData, IntPtr.Zero, 0, out detailSize, IntPtr.Zero);
                IntPtr detail = Marshal.AllocHGlobal (detailSize);
                string devicePath;
                try
                    {
                    Marshal.WriteInt32 (detail, IntPtr.Size == 8 ? 8 : 6);      // cbSize of SP_DEVICE_INTERFACE_DETAIL_DATA_W
                    if (!SetupDiGetDeviceInterfaceDetail (devInfo, ref interfaceData, detail, detailSize, out detailSize, IntPtr.Zero))
                        throw new GPSException (GetLocalizedString ("NoGarminUSBDevice"));
                    devicePath = Marshal.PtrToStringUni (detail + 4);
                    }
                finally
                    {
                    Marshal.FreeHGlobal (detail);
                    }

                void* handle = CreateFile (devicePath, GENERIC_READ_WRITE, 0, IntPtr.Zero, OPEN_EXISTING, FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
                if (-1 == (int)handle)
                    throw new GPSException (GetLocalizedString ("NoGarminUSBDevice"));
                m_USBDeviceHandle = handle;

                ushort packetSize = 0;
                int returned;
                DeviceIoControl (handle, IOCTL_USB_PACKET_SIZE, null, 0, &packetSize, sizeof (ushort), out returned, IntPtr.Zero);
                m_USBPacketSize = packetSize;

                // Start the session and wait for the device to answer that it has started.
                SendPacket (USBProtocolLayer, PidStartSession, null);
                for (;;)
                    {
                    USBPacket* packet = GetOnePacket ();
                    bool started = USBProtocolLayer == packet->type && PidSessionStarted == packet->commandID;
                    free (packet);
                    if (started)
                        break;
                    }
                }
            finally
                {
                SetupDiDestroyDeviceInfoList (devInfo);
                }
            }

        /*-----------------------------------------------------------------------------------
        *  Write one packet to the device; a write that fills whole USB packets is followed by
        *  an empty one so the device sees its end.
        +----------------+---------------+---------------+---------------+---------------+----*/
        unsafe void SendPacket (ushort type, ushort id, byte[] data)
            {
            int dataSize = null == data ? 0 : data.Length;
            byte[] packet = new byte[12 + dataSize];
            packet[0] = (byte)type;
            packet[4] = (byte)id;
            packet[5] = (byte)(id >> 8);
            BitConverter.GetBytes (dataSize).CopyTo (packet, 8);
            if (null != data)
                data.CopyTo (packet, 12);
            int written;
            fixed (byte* bytes = packet)
                {
                WriteFile (m_USBDeviceHandle, bytes, packet.Length, out written, IntPtr.Zero);
                if (0 != m_USBPacketSize && 0 == packet.Length % m_USBPacketSize)
                    WriteFile (m_USBDeviceHandle, bytes, 0, out written, IntPtr.Zero);
                }
            }

        /*-----------------------------------------------------------------------------------
        *  Send an application layer command packet to the device.
        +----------------+---------------+---------------+---------------+---------------+----*/
        void SendCommandPacket (GarminCmdType command)
            {
            SendPacket (ApplicationLayer, PidCommandData, BitConverter.GetBytes ((ushort)command));
            }

        /*-----------------------------------------------------------------------------------
        *  Read the next packet from the device. The interrupt pipe delivers small packets in
        *  64-byte pieces; a "data available" packet means the real one waits on the bulk pipe.
        *  The packet is allocated with the C runtime and released by the caller with free.
        +----------------+---------------+---------------+---------------+---------------+----*/
        unsafe USBPacket* GetOnePacket ()
            {
            byte* buffer = null;
            int bufferSize = 0;
            byte* piece = stackalloc byte[AsyncDataSize];
            int returned;
            do
                {
                DeviceIoControl (m_USBDeviceHandle, IOCTL_ASYNC_IN, null, 0, piece, AsyncDataSize, out returned, IntPtr.Zero);
                buffer = (byte*)Marshal.ReAllocHGlobal ((IntPtr)buffer, (IntPtr)(bufferSize + AsyncDataSize));
                Buffer.MemoryCopy (piece, buffer + bufferSize, AsyncDataSize, AsyncDataSize);
                bufferSize += AsyncDataSize;
                }
            while (AsyncDataSize == returned);

            USBPacket* packet = (USBPacket*)buffer;
            if (USBProtocolLayer == packet->type && PidDataAvailable == packet->commandID)
                {
                free (packet);
                packet = (USBPacket*)Marshal.AllocHGlobal (MaxBufferSize);
                ReadFile (m_USBDeviceHandle, packet, MaxBufferSize, out returned, IntPtr.Zero);
                }
            return packet;
            }

        /*-----------------------------------------------------------------------------------
        *  A pause or resume mark in the recorded packet form: its time is the UTC time as
        *  DateTime.ToBinary.
        +----------------+---------------+---------------+---------------+---------------+----*/
        static byte[] FormatBentleyPauseResumePacket (bool pause, DateTime utcTime)
            {
            byte[] packet = new byte[12 + sizeof (long)];
            packet[0] = (byte)BentleyRecordType;
            packet[4] = (byte)(pause ? BentleyPauseID : BentleyResumeID);
            packet[8] = sizeof (long);
            BitConverter.GetBytes (utcTime.ToBinary ()).CopyTo (packet, 12);
            return packet;
            }
        }

    public partial class GarminUSBPlaybackDevice
        {
        /*-----------------------------------------------------------------------------------
        *  A packet read from the file: pause/resume marks take the recording's pauses out of
        *  the pacing, any other packet is interpreted as if the device had sent it.
        +----------------+---------------+---------------+---------------+---------------+----*/
        unsafe void SimulatedGPSDataAvailable (object sender, RawGPSDataEventArgs args)
            {
            byte[] data = args.Data;
            if (null == data || data.Length < 12)
                return;
            fixed (byte* bytes = data)
                {
                USBPacket* packet = (USBPacket*)bytes;
                if (BentleyRecordType != packet->type)
                    {
                    InterpretPacket (packet);
                    return;
                    }
                DateTime markTime = DateTime.FromBinary (BitConverter.ToInt64 (data, 12));
                if (BentleyPauseID == packet->commandID)
                    m_pauseStartTime = markTime;
                else if (BentleyResumeID == packet->commandID && 0 != m_pauseStartTime.Ticks)
                    {
                    m_playbackReader.AdjustTimeForPauseInRecording (markTime - m_pauseStartTime);
                    m_pauseStartTime = new DateTime (0);
                    }
                }
            }
        }

    partial class GarminBinaryFileReader
        {
        /*-----------------------------------------------------------------------------------
        *  The time of the first PVT packet in the file; the file is then reopened so that
        *  playback starts from its first packet. DateTime.MinValue when it holds none.
        +----------------+---------------+---------------+---------------+---------------+----*/
        unsafe DateTime FindFirstTime ()
            {
            DateTime firstTime = DateTime.MinValue;
            while (DateTime.MinValue == firstTime && m_fileStream.Position < m_fileStream.Length)
                {
                byte[] packet = GetPacketFromFile ();
                if (packet.Length < 12)
                    continue;
                fixed (byte* bytes = packet)
                    firstTime = TimeFromPacket ((USBPacket*)bytes);
                }
            m_binaryReader.Close ();
            m_fileStream = new FileStream (m_fileName, FileMode.Open);
            m_binaryReader = new BinaryReader (m_fileStream);
            return firstTime;
            }
        }
    }
