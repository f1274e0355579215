// Stand-in for the patrol instrument on COM1, built into the stubs/ build only. It takes the frames
// that the program sends, drops those whose length or check byte fails, prints a line for each one
// it accepts and answers as the instrument does. Its records come from the text file that
// INSTRUMENT_RECORDS names: a record a line, 13 values (ID, voltage flag, fault side, then the ten
// yellow- and red-side values), white space between, invariant culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using DRAVIREN;

namespace Stubs
{
    public static class Instrument
    {
        public const string PortName = "COM1";
        private const ushort Capacity = 1000;

        private static SerialPort port;
        private static readonly List<byte[]> records = LoadRecords();

        /// <summary>
        /// A pulled cable: the instrument neither hears the program nor answers it.
        /// </summary>
        public static bool CablePulled { get; set; }

        /// <summary>
        /// One program at a time holds the port.
        /// </summary>
        internal static void Plug(SerialPort serialPort)
        {
            if (port != null) throw new UnauthorizedAccessException("Access to the port '" + PortName + "' is denied.");
            port = serialPort;
        }

        internal static void Unplug(SerialPort serialPort)
        {
            if (port == serialPort) port = null;
        }

        /// <summary>
        /// Sends bytes to the program, the way every reply goes.
        /// </summary>
        public static void Send(byte[] bytes)
        {
            SerialPort serialPort = port;
            if (serialPort != null && !CablePulled) serialPort.Deliver(bytes);
        }

        internal static void Receive(byte[] frame)
        {
            if (CablePulled || frame.Length < 4 || frame[0] != 0xff || frame[1] != frame.Length
                || CRC_8.CRC8(frame, frame.Length) != 0) return;
            Console.WriteLine("instrument: command {0:X2}, payload {1}", frame[2],
                BitConverter.ToString(frame, 3, frame.Length - 4).Replace('-', ' '));
            switch (frame[2])
            {
                case 0x01: // connect
                case 0xf1: // disconnect
                    Reply(frame[2], new byte[0]);
                    break;
                case 0x16: // header of memory area 1: record ID, next record ID, used, remaining, capacity
                    ushort lastID = records.Count == 0 ? (ushort)0 : BitConverter.ToUInt16(records[records.Count - 1], 0);
                    ushort used = (ushort)records.Count;
                    var header = new List<byte> { 0x01 };
                    foreach (ushort counter in new[] { lastID, (ushort)(lastID + 1), used, (ushort)(Capacity - used), Capacity })
                        header.AddRange(BitConverter.GetBytes(counter));
                    Reply(0x16, header.ToArray());
                    break;
                case 0x10: // records, a frame each
                    foreach (byte[] record in records.ToArray()) Reply(0x10, record);
                    break;
                case 0x11: // clear
                    records.Clear();
                    break;
            }
        }

        private static void Reply(byte command, byte[] payload)
        {
            byte[] frame = new byte[payload.Length + 4];
            frame[0] = 0xff;
            frame[1] = (byte)frame.Length;
            frame[2] = command;
            payload.CopyTo(frame, 3);
            frame[frame.Length - 1] = CRC_8.CRC8(frame, frame.Length - 1);
            Send(frame);
        }

        /// <summary>
        /// Each record as the instrument stores it: UInt16 ID, flag byte, side byte, ten floats,
        /// little-endian, 44 bytes.
        /// </summary>
        private static List<byte[]> LoadRecords()
        {
            var list = new List<byte[]>();
            string path = Environment.GetEnvironmentVariable("INSTRUMENT_RECORDS");
            if (string.IsNullOrEmpty(path)) return list;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] values = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (values.Length == 0) continue;
                var record = new List<byte>(BitConverter.GetBytes(ushort.Parse(values[0], CultureInfo.InvariantCulture)));
                record.Add(byte.Parse(values[1], CultureInfo.InvariantCulture));
                record.Add(byte.Parse(values[2], CultureInfo.InvariantCulture));
                for (int i = 3; i < 13; i++)
                    record.AddRange(BitConverter.GetBytes(float.Parse(values[i], CultureInfo.InvariantCulture)));
                list.Add(record.ToArray());
            }
            return list;
        }
    }
}
