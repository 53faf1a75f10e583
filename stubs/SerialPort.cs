// Stand-in for the two parts of System.IO.Ports.SerialPort that Mono leaves out on Linux: setting
// ReceivedBytesThreshold throws NotImplementedException, and DataReceived is never raised. It is
// compiled into the program as drareria.SerialPort, so MeterClass's and MainForm's SerialPort bind
// to it, and everything else is Mono's own port.
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace drareria
{
    public class SerialPort : System.IO.Ports.SerialPort
    {
        private SerialDataReceivedEventHandler dataReceived;
        // One reader for the life of the port, so closing and opening it again at once never
        // leaves two threads raising the event.
        private Thread reader;

        public new int ReceivedBytesThreshold { get; set; } = 1;

        /// <summary>
        /// Raised with the port as sender from a background thread while the port is open and
        /// BytesToRead has reached ReceivedBytesThreshold.
        /// </summary>
        public new event SerialDataReceivedEventHandler DataReceived
        {
            add
            {
                lock (this)
                {
                    dataReceived += value;
                    if (reader == null)
                    {
                        reader = new Thread(RaiseDataReceived);
                        reader.IsBackground = true;
                        reader.Start();
                    }
                }
            }
            remove
            {
                lock (this)
                {
                    dataReceived -= value;
                }
            }
        }

        private void RaiseDataReceived()
        {
            SerialDataReceivedEventArgs chars = (SerialDataReceivedEventArgs)Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
            while (true)
            {
                SerialDataReceivedEventHandler handler = dataReceived;
                bool ready = false;
                try
                {
                    ready = handler != null && IsOpen && BytesToRead >= ReceivedBytesThreshold;
                }
                catch (InvalidOperationException)
                {
                    // closed while being asked
                }
                catch (IOException)
                {
                }
                if (ready)
                {
                    handler(this, chars);
                }
                else
                {
                    Thread.Sleep(10);
                }
            }
        }
    }
}
