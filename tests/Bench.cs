using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The tests share MeterClass.config, a pseudo-terminal and one X display, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace drareria.Tests
{
    /// <summary>
    /// The board stand-in started with stubs/board.sh on the tests' own link; disposing it breaks
    /// the board's power. Log is what the board printed: "Board on ..." and each command it got.
    /// </summary>
    sealed class TestBoard : IDisposable
    {
        public const string Port = "/tmp/drareria-test-port";
        static readonly string root = FindRoot();
        readonly string logFile = Path.GetTempFileName();
        readonly Process script;

        public TestBoard(string options = "")
        {
            ProcessStartInfo start = new ProcessStartInfo("bash", "-c \"exec stubs/board.sh " + options + " > " + logFile + " 2>&1\"");
            start.WorkingDirectory = root;
            start.UseShellExecute = false;
            start.EnvironmentVariables["BOARD_LINK"] = Port;
            script = Process.Start(start);
            Wait(() => Log.Contains("Board on"), 30000);
        }

        public string Log
        {
            get { return File.ReadAllText(logFile); }
        }

        /// <summary>The commands the board got, one per line, after its start line.</summary>
        public string[] Commands
        {
            get { return Log.Substring(Log.IndexOf('\n') + 1).Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        public void Dispose()
        {
            Process.Start("kill", "-TERM " + script.Id).WaitForExit();
            script.WaitForExit();
            Wait(() => !File.Exists(Port), 5000);
        }

        public static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "board.sh")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static void Wait(Func<bool> done, int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < ms)
                Thread.Sleep(20);
            Assert.True(done(), "timed out");
        }
    }

    /// <summary>
    /// A pseudo-terminal pair with no board: the tests write frames of their own to the far end,
    /// and the program reads them from TestBoard.Port.
    /// </summary>
    sealed class FrameLink : IDisposable
    {
        const string far = "/tmp/drareria-test-frames";
        readonly Process socat;
        readonly System.IO.Ports.SerialPort port = new System.IO.Ports.SerialPort(far, 57600);

        public FrameLink()
        {
            socat = Process.Start("socat", "pty,raw,echo=0,link=" + TestBoard.Port + " pty,raw,echo=0,link=" + far);
            TestBoard.Wait(() => File.Exists(TestBoard.Port) && File.Exists(far), 5000);
            port.Open();
        }

        public void Send(params byte[][] frames)
        {
            List<byte> bytes = new List<byte>();
            foreach (byte[] frame in frames)
                bytes.AddRange(frame);
            port.Write(bytes.ToArray(), 0, bytes.Count);
        }

        /// <summary>DLE STX [len][0][payload][CRC low][high] DLE ETX, each DLE inside doubled.</summary>
        public static byte[] Frame(List<byte> payload)
        {
            List<byte> frame = new List<byte> { (byte)(payload.Count + 4), 0 };
            frame.AddRange(payload);
            ushort crc = new Crc16().ComputeChecksum_ibm(frame.ToArray(), 0, frame.Count);
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
            List<byte> wire = new List<byte> { 0x10, 0x02 };
            foreach (byte b in frame)
            {
                wire.Add(b);
                if (b == 0x10)
                    wire.Add(b);
            }
            wire.Add(0x10);
            wire.Add(0x03);
            return wire.ToArray();
        }

        /// <summary>A 0x91 payload: header, AGC words, then the count constant and both times.</summary>
        public static List<byte> Ufodata(byte nr, double ttup, double ttdown)
        {
            List<byte> payload = new List<byte> { 0x91, 1, nr, 0, 0, 0, 0, 0, 0, 0 };
            payload.AddRange(BitConverter.GetBytes(36.0));
            payload.AddRange(BitConverter.GetBytes(ttup));
            payload.AddRange(BitConverter.GetBytes(ttdown));
            return payload;
        }

        public void Dispose()
        {
            port.Close();
            Process.Start("kill", "-TERM " + socat.Id).WaitForExit();
            socat.WaitForExit();
        }
    }

    /// <summary>Reaches MainForm's controls and handlers, and answers its message boxes.</summary>
    static class Ui
    {
        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        public static void Pump(int ms)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Runs action, pressing the button named answer on each message box it opens, and returns
        /// the boxes' texts in order.
        /// </summary>
        public static List<string> Boxes(Action action, string answer = "OK")
        {
            List<string> texts = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms)
                {
                    if (box.GetType().Name != "MessageBoxForm" || !box.Visible)
                        continue;
                    texts.Add(Get<string>(box, "msgbox_text"));
                    foreach (Button button in Get<Button[]>(box, "buttons"))
                        if (button != null && button.Text == answer)
                            button.PerformClick();
                    break;
                }
            };
            timer.Start();
            try
            {
                action();
                Pump(100);
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return texts;
        }
    }
}
