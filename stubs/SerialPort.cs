// Stand-in for System.IO.Ports.SerialPort, built into the stubs/ build only: Mono's SerialPort
// raises no DataReceived and cannot open a pseudo-terminal, and there is no instrument here. Its one
// port, COM1, is wired to the stand-in instrument (Instrument.cs). Only what Form1 calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using Stubs;

namespace System.IO.Ports
{
    public class SerialPort : Component
    {
        private readonly Queue<byte> received = new Queue<byte>();
        private readonly object handling = new object();
        private bool dataArrived;
        private bool raising;

        public SerialPort(IContainer container)
        {
            container.Add(this);
        }

        public SerialPort(string portName)
        {
            PortName = portName;
        }

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public int WriteBufferSize { get; set; }
        public int WriteTimeout { get; set; }
        public bool IsOpen { get; private set; }

        /// <summary>
        /// Each write reaches the instrument at once, so nothing is ever left to write.
        /// </summary>
        public int BytesToWrite
        {
            get { return 0; }
        }

        public int BytesToRead
        {
            get { lock (received) return received.Count; }
        }

        public static string[] GetPortNames()
        {
            return new[] { Instrument.PortName };
        }

        public void Open()
        {
            if (PortName != Instrument.PortName)
                throw new IOException("The port '" + PortName + "' does not exist.");
            Instrument.Plug(this);
            IsOpen = true;
        }

        /// <summary>
        /// Waits for a DataReceived handler that is running, as the Windows port does.
        /// </summary>
        public void Close()
        {
            lock (handling)
            {
                if (!IsOpen) return;
                IsOpen = false;
                Instrument.Unplug(this);
                DiscardInBuffer();
            }
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
            byte[] frame = new byte[count];
            Array.Copy(buffer, offset, frame, 0, count);
            Instrument.Receive(frame);
        }

        public int ReadByte()
        {
            lock (received) return received.Dequeue();
        }

        public void DiscardInBuffer()
        {
            lock (received) received.Clear();
        }

        /// <summary>
        /// Bytes from the instrument: queued, then DataReceived is raised on a thread-pool thread,
        /// one event at a time, as the Windows driver raises it.
        /// </summary>
        internal void Deliver(byte[] bytes)
        {
            lock (received)
            {
                foreach (byte b in bytes) received.Enqueue(b);
                dataArrived = true;
                if (raising) return;
                raising = true;
            }
            ThreadPool.QueueUserWorkItem(RaiseDataReceived);
        }

        private void RaiseDataReceived(object state)
        {
            while (true)
            {
                lock (received)
                {
                    if (!dataArrived || !IsOpen)
                    {
                        raising = false;
                        return;
                    }
                    dataArrived = false;
                }
                lock (handling) DataReceived?.Invoke(this, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            Close();
            base.Dispose(disposing);
        }
    }
}
