// Stand-in for the flow meter's electronics board (a device), for running the program without it.
// It answers the command lines that MeterClass sends and streams measurement frames whose transit
// times it computes from a flow velocity, a fluid temperature and an acoustic path length. Started
// by stubs/board.sh on the board's end of a pseudo-terminal pair; stopping it and starting it again
// breaks its power. Options: --port <path> --velocity <m/s> --temperature <degrees C> --length <m>
// --streaming raw|ufo|calc (streams from power-up without a start command).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

namespace drareria.stubs
{
    class Board
    {
        const double REFCLK = 16000000;
        // The board's calibration constant: HF phase steps in two reference clock periods.
        const int HFCONST = 1062000;
        const uint HFCOUNT_BASE = 1000;
        // The phase pattern of each of the 18 steps of one HF count.
        static readonly uint[] PHASE_PATTERN = { 0x154, 0x150, 0x152, 0x142, 0x14A, 0x10A, 0x12A, 0x02A, 0x0AA,
                                                 0x0A8, 0x0A9, 0x0A1, 0x0A5, 0x085, 0x095, 0x015, 0x055, 0x155 };
        const byte DLE = 0x10, STX = 0x02, ETX = 0x03;

        SerialPort port;
        double velocity = 0;
        double temperature = 20;
        double length = 0.118;
        // "group register" to value; LOOPC (6 20), r1 (7 33) and gm1 (7 34) are acted on.
        Dictionary<string, int> registers = new Dictionary<string, int> { { "6 20", 1 }, { "7 33", 20 }, { "7 34", 5 } };
        double periodMs = 500;
        // The start command's output type (2 Rawdata, 4 Ufodata, 8 calc frames); 0 until streaming.
        volatile int output = 0;
        byte nr = 0;

        static void Main(string[] args)
        {
            Board board = new Board();
            string portName = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": portName = args[i + 1]; break;
                    case "--velocity": board.velocity = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--temperature": board.temperature = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--length": board.length = double.Parse(args[i + 1], CultureInfo.InvariantCulture); break;
                    case "--streaming": board.output = args[i + 1] == "raw" ? 2 : args[i + 1] == "ufo" ? 4 : 8; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            }
            board.port = new SerialPort(portName, 57600);
            board.port.Open();
            Console.WriteLine("Board on " + portName);
            new Thread(board.Stream) { IsBackground = true }.Start();
            while (true)
            {
                string command = board.port.ReadTo("\r");
                Console.WriteLine(command);
                board.Answer(command.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
        }

        // Once streaming, the board answers nothing until its power is broken.
        void Answer(string[] cmd)
        {
            if (cmd.Length == 0 || output != 0)
                return;
            switch (cmd[0])
            {
                case "2":
                    Reply("HFC\thfConst = " + HFCONST);
                    break;
                case "6":
                case "7":
                case "8":
                    if (cmd.Length == 1)
                    {
                        Reply(cmd[0] == "6" ? "Set UL" : cmd[0] == "7" ? "Set AG" : "Set TX");
                    }
                    else
                    {
                        registers[cmd[0] + " " + cmd[1]] = int.Parse(cmd[2]);
                        Reply("Register " + cmd[0] + " " + cmd[1] + " = " + cmd[2]);
                    }
                    break;
                case "1":
                    int mask = int.Parse(cmd[1]);
                    int gain = registers["7 34"] * 32 + registers["7 33"];
                    if ((mask & 0x8) != 0)
                        gain = Math.Max(gain - 1, 0);
                    else if ((mask & 0x4) != 0)
                        gain = Math.Min(gain + 1, 15 * 32 + 31);
                    registers["7 33"] = gain % 32;
                    registers["7 34"] = gain / 32;
                    Reply("AGC done (r1=" + registers["7 33"] + ", gm1=" + registers["7 34"] + ")");
                    break;
                case "9":
                    int value = int.Parse(cmd[2]);
                    periodMs = cmd[1] == "2" ? 1000.0 / (1 << (7 - value)) : value;
                    Reply("Sample rate set");
                    break;
                case "m":
                case "n":
                    output = int.Parse(cmd[2]);
                    break;
            }
        }

        void Reply(string line)
        {
            lock (port)
            {
                port.Write(line + "\n");
            }
        }

        void Stream()
        {
            while (true)
            {
                int type = output;
                if (type != 0)
                {
                    double c = SpeedOfSound(temperature);
                    double ttup = length / (c + velocity);
                    double ttdown = length / (c - velocity);
                    if (type == 2)
                        Send(RawFrame(ttup, ttdown));
                    else if (type == 4)
                        Send(UfoFrame(ttup, ttdown));
                    else
                    {
                        Send(CalcFrame(6, ttup));
                        Send(CalcFrame(7, ttdown));
                    }
                }
                Thread.Sleep((int)periodMs);
            }
        }

        // The polynomial of MainForm.CalcSOS, in degrees C.
        static double SpeedOfSound(double t)
        {
            return 3.16081885E-9 * Math.Pow(t, 5) - 1.48150040E-6 * Math.Pow(t, 4) + 3.34558776E-4 * Math.Pow(t, 3)
                - 5.81142290E-2 * Math.Pow(t, 2) + 5.03835027 * t + 1402.38744;
        }

        // ID, REV, NR, SEQ, then the AGC status, stage 1 (gm1 << 5 | r1) and stage 2 words.
        List<byte> Header(byte id)
        {
            List<byte> payload = new List<byte> { id, 1, nr++, 0, 0, 0 };
            payload.AddRange(BitConverter.GetBytes((ushort)(registers["7 34"] << 5 | registers["7 33"])));
            payload.AddRange(new byte[] { 0, 0 });
            return payload;
        }

        List<byte> UfoFrame(double ttup, double ttdown)
        {
            List<byte> payload = Header(0x91);
            payload.AddRange(BitConverter.GetBytes((double)HFCONST));
            payload.AddRange(BitConverter.GetBytes(ttup));
            payload.AddRange(BitConverter.GetBytes(ttdown));
            return payload;
        }

        List<byte> CalcFrame(byte dst, double val)
        {
            List<byte> payload = new List<byte> { 0x9D, 1, nr++, 0, dst };
            payload.AddRange(BitConverter.GetBytes(val));
            return payload;
        }

        // The calibration counts give HFCONST; each time is REFCLK * LOOPC reference counts plus
        // the rest as HF phase steps between a start and a stop count.
        List<byte> RawFrame(double ttup, double ttdown)
        {
            List<byte> payload = Header(0x92);
            AddCount(payload, HFCOUNT_BASE, 0);
            AddCount(payload, HFCOUNT_BASE + HFCONST / 18, HFCONST % 18);
            AddTime(payload, ttup);
            AddTime(payload, ttdown);
            return payload;
        }

        void AddTime(List<byte> payload, double time)
        {
            double counts = time * REFCLK * registers["6 20"];
            uint refCount = (uint)Math.Floor(counts);
            int steps = (int)Math.Round((counts - refCount) * HFCONST / 2.0);
            payload.AddRange(BitConverter.GetBytes(refCount));
            AddCount(payload, HFCOUNT_BASE + (uint)(steps / 18), steps % 18);
            AddCount(payload, HFCOUNT_BASE, 0);
        }

        static void AddCount(List<byte> payload, uint count, int step)
        {
            payload.AddRange(BitConverter.GetBytes(count));
            payload.AddRange(BitConverter.GetBytes(PHASE_PATTERN[step]));
        }

        // DLE STX [len][0][payload][CRC-16/IBM low][high] DLE ETX, with every DLE in between doubled.
        // The CRC is the board's own, not the program's Crc16, so its frames check that class.
        void Send(List<byte> payload)
        {
            List<byte> frame = new List<byte> { (byte)(payload.Count + 4), 0 };
            frame.AddRange(payload);
            ushort crc = 0;
            foreach (byte b in frame)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            frame.Add((byte)crc);
            frame.Add((byte)(crc >> 8));
            List<byte> wire = new List<byte> { DLE, STX };
            foreach (byte b in frame)
            {
                wire.Add(b);
                if (b == DLE)
                    wire.Add(DLE);
            }
            wire.Add(DLE);
            wire.Add(ETX);
            lock (port)
            {
                port.Write(wire.ToArray(), 0, wire.Count);
            }
        }
    }
}
