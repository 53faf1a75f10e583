/*
 * Decodes one received frame at a time, passed as a byte list to the Value setter, and stores its
 * header, gain-control words and, for 0x92 frames, 56 more bytes of count and phase registers in a
 * private struct. For 0x92 frames the setter then derives a calibration constant from the two
 * calibration counts and phase codes. From that constant it computes two time values, one per
 * register set, each divided by the product of the reference-clock and loop-count values given to
 * the constructor. 0x91 frames instead carry those three results as ready-made doubles. Read-only
 * properties rebuild the multi-byte registers from the stored bytes, and amp looks up a stage-one
 * gain value in a table of 16 rows. When the constructor is asked to save calculations it opens an
 * append-mode text file, each 0x92 frame adds one line to it, and Close should be called once at
 * the end to close it.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;

namespace drareria
{
    /// <summary>
    /// Each instance holds the state of the latest frame only. Every Value assignment overwrites
    /// the header and gain fields, and the derived results stay as they are until a frame of a type
    /// that sets them arrives.
    /// </summary>
    public class rawdataClass
    {
        /// <summary>
        /// Mirrors the frame byte by byte in the order the Value setter reads it: bytes 0 to 3 are
        /// the header, 4 to 9 are the three gain words, and 10 to 65 are fourteen 4-byte registers,
        /// least significant byte first. Only 0x92 frames fill anything past byte 9.
        /// </summary>
        public struct rawdataType
        {
            public byte ID;                             //frame data
            public byte REV;
            public byte NR;
            public byte SEQ;

            public byte AG_STATUS_LSB;                   //clearance agc stage1 and 2
            public byte AG_STATUS_MSB;
            public byte AG_STAGE1_AUTO_LSB;
            public byte AG_STAGE1_AUTO_MSB;
            public byte AG_STAGE2_LSB;
            public byte AG_STAGE2_MSB;

            public byte HFCOUNT_CAL1_LSB;               // hfphase calibration
            public byte HFCOUNT_CAL1_MID1;
            public byte HFCOUNT_CAL1_MID2;
            public byte HFCOUNT_CAL1_MSB;
            public byte HFPHASE_CAL1_LSB;
            public byte HFPHASE_CAL1_MID1;
            public byte HFPHASE_CAL1_MID2;
            public byte HFPHASE_CAL1_MSB;

            public byte HFCOUNT_CAL2_LSB;
            public byte HFCOUNT_CAL2_MID1;
            public byte HFCOUNT_CAL2_MID2;
            public byte HFCOUNT_CAL2_MSB;
            public byte HFPHASE_CAL2_LSB;
            public byte HFPHASE_CAL2_MID1;
            public byte HFPHASE_CAL2_MID2;
            public byte HFPHASE_CAL2_MSB;

            public byte REFCOUNT0_LSB;
            public byte REFCOUNT0_MID1;
            public byte REFCOUNT0_MID2;
            public byte REFCOUNT0_MSB;
            public byte HFCOUNT0_START_LSB;
            public byte HFCOUNT0_START_MID1;
            public byte HFCOUNT0_START_MID2;
            public byte HFCOUNT0_START_MSB;
            public byte HFPHASE0_START_LSB;
            public byte HFPHASE0_START_MID1;
            public byte HFPHASE0_START_MID2;
            public byte HFPHASE0_START_MSB;
            public byte HFCOUNT0_STOP_LSB;
            public byte HFCOUNT0_STOP_MID1;
            public byte HFCOUNT0_STOP_MID2;
            public byte HFCOUNT0_STOP_MSB;
            public byte HFPHASE0_STOP_LSB;
            public byte HFPHASE0_STOP_MID1;
            public byte HFPHASE0_STOP_MID2;
            public byte HFPHASE0_STOP_MSB;

            public byte REFCOUNT1_LSB;
            public byte REFCOUNT1_MID1;
            public byte REFCOUNT1_MID2;
            public byte REFCOUNT1_MSB;
            public byte HFCOUNT1_START_LSB;
            public byte HFCOUNT1_START_MID1;
            public byte HFCOUNT1_START_MID2;
            public byte HFCOUNT1_START_MSB;
            public byte HFPHASE1_START_LSB;
            public byte HFPHASE1_START_MID1;
            public byte HFPHASE1_START_MID2;
            public byte HFPHASE1_START_MSB;
            public byte HFCOUNT1_STOP_LSB;
            public byte HFCOUNT1_STOP_MID1;
            public byte HFCOUNT1_STOP_MID2;
            public byte HFCOUNT1_STOP_MSB;
            public byte HFPHASE1_STOP_LSB;
            public byte HFPHASE1_STOP_MID1;
            public byte HFPHASE1_STOP_MID2;
            public byte HFPHASE1_STOP_MSB;
        }
        /// <summary>
        /// Scratch holder used only inside the 0x92 branch of the Value setter. HF1 and HF2 receive
        /// each calibration count times 18 plus its mapped phase step, and their difference becomes
        /// the calibration constant.
        /// </summary>
        public struct measDataType
        {
            public UInt32 c32B;
            public int HF1;
            public int HF2;
        }

        public const byte DATA_DIR_UP = 0x04;
        public const byte DATA_DIR_DOWN = 0x08;
        /// <summary>
        /// ID byte values that decide how the Value setter reads the rest of a frame. Any other ID
        /// updates only the first ten bytes and leaves every derived result unchanged.
        /// </summary>
        public const byte DATA_TYPE_UFODATA = 0x91;
        public const byte DATA_TYPE_RAWDATA = 0x92;
        /// <summary>
        /// Sits outside the range ufoCalcPhase otherwise returns (-1 to 17), so every caller can
        /// compare a mapped phase against it to reject an unknown code.
        /// </summary>
        private const sbyte D_EU = 0x7F;      // indicate error



        private StreamWriter sw_DEBUG;
        /// <summary>
        /// Overwritten field by field by the Value setter. Because fields past byte 9 change only
        /// on 0x92 frames, the register properties still show the last 0x92 frame after a 0x91
        /// frame arrives.
        /// </summary>
        private rawdataType rawdata = new rawdataType();
        private readonly sbyte[] dConvTable = new sbyte[]{
             D_EU, D_EU, D_EU, D_EU, D_EU, 6,    D_EU, D_EU,       /* 00 */
             D_EU, D_EU, D_EU, D_EU, D_EU, 5,    D_EU, D_EU,       /* 08 */
             D_EU, D_EU, D_EU, D_EU, 8,    7,    9,    D_EU,       /* 10 */
             D_EU, D_EU, D_EU, D_EU, D_EU, D_EU, D_EU, D_EU,       /* 18 */
             D_EU, D_EU, D_EU, D_EU, D_EU, D_EU, D_EU, D_EU,       /* 20 */
             D_EU, 4,    2,    3,    D_EU, D_EU, D_EU, D_EU,       /* 28 */
             D_EU, D_EU, 0,    D_EU, D_EU, D_EU, D_EU, D_EU,       /* 30 */
             D_EU, D_EU, 1,    D_EU, D_EU, D_EU, D_EU, D_EU        /* 38 */
        };
        private readonly sbyte[] dConvTableEdetect = new sbyte[]{
             D_EU, D_EU, D_EU, D_EU, D_EU,  6, D_EU, D_EU,    /* 00 */
             D_EU,  4, D_EU,  3, D_EU,  5, D_EU, D_EU,    /* 08 */
             D_EU, D_EU, 10, D_EU,  8,  7,  9, D_EU,    /* 10 */
             D_EU, D_EU, 11, D_EU, D_EU, D_EU, D_EU, D_EU,    /* 18 */
             D_EU, D_EU, D_EU, D_EU, D_EU,  6, D_EU, D_EU,    /* 20 */
             D_EU,  4,  2,  3, D_EU,  5, D_EU, D_EU,    /* 28 */
             D_EU, D_EU,  0, D_EU, -2, D_EU, -1, D_EU,    /* 30 */
             D_EU, D_EU,  1, D_EU, D_EU, D_EU, D_EU, D_EU     /* 38 */
        };
        /// <summary>
        /// Row gm0 to gm15 is chosen by bits 5 to 8 of the stage-one gain word, and the entry
        /// within the row by bits 0 to 4. Each row therefore holds exactly 32 values, covering
        /// indexes 0 to 31, and the values rise along each row and from row to row.
        /// </summary>
        private readonly double[] stage1_gm0 = new double[32] { 1.76, 2.42, 3.21, 3.87, 4.84, 5.49, 6.29, 6.94, 8.1, 8.75, 9.55, 10.2, 11.17, 11.82, 12.62, 13.27, 14.63, 15.28, 16.08, 16.73, 17.7, 18.35, 19.15, 19.8, 20.96, 21.61, 22.41, 23.06, 24.04, 24.69, 25.48, 26.13 };
        private readonly double[] stage1_gm1 = new double[32] { 2.12, 2.9, 3.86, 4.64, 5.8, 6.59, 7.54, 8.33, 9.72, 10.5, 11.46, 12.24, 13.4, 14.19, 15.14, 15.93, 17.56, 18.34, 19.29, 20.08, 21.24, 22.02, 22.98, 23.76, 25.16, 25.94, 26.9, 27.68, 28.84, 29.62, 30.58, 31.36 };
        private readonly double[] stage1_gm2 = new double[32] { 2.47, 3.38, 4.5, 5.41, 6.77, 7.68, 8.8, 9.71, 11.34, 12.25, 13.37, 14.28, 15.64, 16.55, 17.67, 18.58, 20.48, 21.39, 22.51, 23.42, 24.78, 25.69, 26.81, 27.72, 29.35, 30.26, 31.38, 32.29, 33.65, 34.56, 35.68, 36.59 };
        private readonly double[] stage1_gm3 = new double[32] { 2.82, 3.86, 5.14, 6.18, 7.74, 8.78, 10.06, 11.1, 12.96, 14, 15.28, 16.32, 17.87, 18.91, 20.19, 21.23, 23.41, 24.45, 25.73, 26.77, 28.32, 29.36, 30.64, 31.68, 33.54, 34.58, 35.86, 36.9, 38.46, 39.5, 40.78, 41.82 };
        private readonly double[] stage1_gm4 = new double[32] { 3.17, 4.35, 5.78, 6.96, 8.71, 9.88, 11.31, 12.49, 14.58, 15.75, 17.18, 18.36, 20.11, 21.28, 22.72, 23.89, 26.33, 27.51, 28.94, 30.11, 31.86, 33.04, 34.47, 35.64, 37.74, 38.91, 40.34, 41.51, 43.26, 44.44, 45.87, 47.04 };
        private readonly double[] stage1_gm5 = new double[32] { 3.53, 4.83, 6.43, 7.73, 9.67, 10.98, 12.57, 13.88, 16.19, 17.5, 19.09, 20.4, 22.34, 23.64, 25.24, 26.54, 29.26, 30.56, 32.16, 33.46, 35.4, 36.71, 38.3, 39.6, 41.93, 43.23, 44.83, 46.13, 48.07, 49.37, 50.97, 52.27 };
        private readonly double[] stage1_gm6 = new double[32] { 3.88, 5.31, 7.07, 8.5, 10.64, 12.07, 13.83, 15.26, 17.81, 19.25, 21, 22.44, 24.57, 26.01, 27.76, 29.2, 32.19, 33.62, 35.37, 36.81, 38.94, 40.38, 42.13, 43.56, 46.12, 47.55, 49.31, 50.74, 52.88, 54.31, 56.07, 57.5 };

        private readonly double[] stage1_gm7 = new double[32] { 4.23, 5.8, 7.71, 9.28, 11.61, 13.17, 15.09, 16.65, 19.43, 21, 22.91, 24.48, 26.81, 28.37, 30.29, 31.85, 35.11, 36.67, 38.59, 40.15, 42.48, 44.05, 45.96, 47.53, 50.31, 51.88, 53.79, 55.35, 57.69, 59.25, 61.16, 62.72 };
        private readonly double[] stage1_gm8 = new double[32] { 4.59, 6.28, 8.36, 10.05, 12.57, 14.27, 16.34, 18.04, 21.05, 22.75, 24.82, 26.52, 29.04, 30.74, 32.81, 34.5, 38.04, 39.73, 41.81, 43.5, 46.03, 47.72, 49.79, 51.49, 54.51, 56.2, 58.27, 59.97, 62.49, 64.18, 66.26, 67.95 };
        private readonly double[] stage1_gm9 = new double[32] { 4.94, 6.76, 9, 10.82, 13.54, 15.37, 17.6, 19.43, 22.67, 24.5, 26.73, 28.56, 31.28, 33.1, 35.33, 37.16, 40.96, 42.79, 45.02, 46.84, 49.57, 51.39, 53.62, 55.45, 58.7, 60.52, 62.76, 64.58, 67.3, 69.12, 71.36, 73.18 };
        private readonly double[] stage1_gm10 = new double[32] { 5.29, 7.25, 9.64, 11.6, 14.51, 16.46, 18.86, 20.81, 24.29, 26.25, 28.64, 30.6, 33.51, 35.46, 37.86, 39.81, 43.89, 45.84, 48.24, 50.19, 53.11, 55.06, 57.45, 59.41, 62.89, 64.84, 67.24, 69.19, 72.11, 74.06, 76.45, 78.4 };
        private readonly double[] stage1_gm11 = new double[32] { 5.64, 7.73, 10.28, 12.37, 15.48, 17.56, 20.12, 22.2, 25.91, 28, 30.55, 32.64, 35.74, 37.83, 40.38, 42.47, 46.82, 48.9, 51.45, 53.54, 56.65, 58.73, 61.28, 63.37, 67.09, 69.17, 71.72, 73.8, 76.91, 79, 81.55, 83.63 };
        private readonly double[] stage1_gm12 = new double[32] { 6, 8.21, 10.93, 13.14, 16.44, 18.66, 21.37, 23.59, 27.53, 29.75, 32.46, 34.68, 37.98, 40.19, 42.91, 45.12, 49.74, 51.96, 54.67, 56.88, 60.19, 62.4, 65.11, 67.33, 71.28, 73.49, 76.2, 78.42, 81.72, 83.93, 86.65, 88.86 };
        private readonly double[] stage1_gm13 = new double[32] { 6.35, 8.7, 11.57, 13.92, 17.41, 19.76, 22.63, 24.98, 29.15, 31.5, 34.37, 36.72, 40.21, 42.56, 45.43, 47.78, 52.67, 55.01, 57.88, 60.23, 63.73, 66.07,68.94, 71.29, 75.47, 77.81, 80.69, 83.03, 86.53, 88.87, 91.74, 94.09 };
        private readonly double[] stage1_gm14 = new double[32] { 6.7, 9.18, 12.21, 14.69, 18.38, 20.85, 23.89, 26.36, 30.77, 33.25, 36.28, 38.76, 42.45, 44.92, 47.95, 50.43, 55.59, 58.07, 61.1, 63.58, 67.27, 69.74, 72.77, 75.25, 79.66, 82.14, 85.17, 87.64, 91.34, 93.81, 96.84, 99.31 };
        private readonly double[] stage1_gm15 = new double[32] { 7.05, 9.66, 12.85, 15.46, 19.34, 21.95, 25.14, 27.75, 32.39, 35, 38.19, 40.79, 44.68, 47.29, 50.48, 53.08, 58.52, 61.12, 64.32, 66.92, 70.81, 73.41, 76.6, 79.21, 83.86, 86.46, 89.65, 92.25, 96.14, 98.75, 101.94, 104.54 };

        private readonly double[] stage1_r0 = new double[11] { -1, -1, -1, -1, -1, 3.53, 3.88, 4.23, 4.59, 4.94, 5.29 };
        private readonly double[] stage1_r31 = new double[16] { -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 88.86, 94.09, 99.31, 104.54 };

        /// <summary>
        /// Set only in the constructor. Their product, widened to ulong so two non-negative ints
        /// cannot overflow, divides the count sums in the time calculation. If either is zero the
        /// divisor is zero, and since the division is done in double the times become infinity or
        /// NaN instead of throwing.
        /// </summary>
        private int _LOOPC = 0;                     //changeable loopcount
        private int _REFCLK = 0;        //changeable refclock
        /// <summary>
        /// Written by both frame types: truncated from the frame's double on 0x91 frames and
        /// computed from the calibration registers on 0x92 frames. On a 0x92 frame a value of 0
        /// means the times were left at 0.0.
        /// </summary>
        private int _hfConst = 0;
        /// <summary>
        /// Hold the last computed times. A 0x92 frame resets both to 0.0 before computing, a 0x91
        /// frame copies them from the frame, and any other ID leaves them unchanged.
        /// </summary>
        private double _ttud = 0;
        private double _ttdu = 0;

        /// <summary>
        /// When true, the constructor opens sw_DEBUG and every 0x92 frame appends one line to it.
        /// When false, sw_DEBUG stays null and is never touched, including by Close.
        /// </summary>
        private bool _saveCalc = false;

        /// <summary>
        /// Stores the clock and loop values used in every later time calculation and, if saveCalc
        /// is set, opens the calculation log. An exception while opening the file is shown in a
        /// message box and not rethrown, so construction still completes.
        /// </summary>
        public rawdataClass(int LOOPC, int REFCLK, string filepathStr, int pointNr, bool saveCalc)
        {
            Debug.WriteLine("Constructor");
            _LOOPC = LOOPC;
            _REFCLK = REFCLK;
            _saveCalc = saveCalc;
            String path = filepathStr;

            try
            {
                // save to debug file
                if (_saveCalc)
                {
                    // Opens in append mode, so repeated runs with the same path add to one file,
                    // and the header line below is written again on each construction. For
                    // example, a path of "run1" gives "run1_DEBUG.txt".
                    sw_DEBUG = new StreamWriter(path + "_DEBUG.txt", true);
                    sw_DEBUG.WriteLine("% values calculated in PC (NR SEQ stage1_agc hfc times1 times2 status1 status2)");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Closes the calculation log only when saving was enabled. Call it once when no further
        /// frames will be assigned, because later 0x92 frames try to write to the writer.
        /// </summary>
        public void Close()
        {
            try
            {
                // save to debug file
                if (_saveCalc)
                {
                    sw_DEBUG.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private string ByteArrayToHexString(byte[] data)
        {
            StringBuilder sb = new StringBuilder(data.Length * 3);

            foreach (byte b in data) sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));

            return sb.ToString().ToUpper();
        }
        /// <summary>
        /// Formats only the four header bytes, each as two uppercase hex digits followed by a
        /// space. For example, ID 0x92, REV 1, NR 10 and SEQ 3 give "92 01 0A 03 ".
        /// </summary>
        public string PrintHex()
        {
            StringBuilder sb = new StringBuilder(30);

            sb.Append(Convert.ToString(rawdata.ID, 16).PadLeft(2, '0').PadRight(3, ' '));
            sb.Append(Convert.ToString(rawdata.REV, 16).PadLeft(2, '0').PadRight(3, ' '));
            sb.Append(Convert.ToString(rawdata.NR, 16).PadLeft(2, '0').PadRight(3, ' '));
            sb.Append(Convert.ToString(rawdata.SEQ, 16).PadLeft(2, '0').PadRight(3, ' '));

            return sb.ToString().ToUpper();
        }

        
        /// <summary>
        /// Each 16-bit property copies its LSB and MSB bytes into a two-byte array and lets
        /// BitConverter combine them in the machine's byte order. On a little-endian machine, LSB
        /// 0x34 and MSB 0x12 give 0x1234.
        /// </summary>
        public ushort AG_STATUS
        {
            get
            {
                byte[] bi16_04 = { 0x00, 0x00 };
                bi16_04[0] = rawdata.AG_STATUS_LSB;
                bi16_04[1] = rawdata.AG_STATUS_MSB;
                return BitConverter.ToUInt16(bi16_04, 0);
            }
        }
        public ushort AG_STAGE1_AUTO
        {
            get
            {
                byte[] bi16_04 = { 0x00, 0x00 };
                bi16_04[0] = rawdata.AG_STAGE1_AUTO_LSB;
                bi16_04[1] = rawdata.AG_STAGE1_AUTO_MSB;
                return BitConverter.ToUInt16(bi16_04, 0);
            }
        }
        public ushort AG_STAGE2
        {
            get
            {
                byte[] bi16_04 = { 0x00, 0x00 };
                bi16_04[0] = rawdata.AG_STAGE2_LSB;
                bi16_04[1] = rawdata.AG_STAGE2_MSB;
                return BitConverter.ToUInt16(bi16_04, 0);
            }
        }
        /// <summary>
        /// Each 32-bit property copies its bytes in LSB, MID1, MID2, MSB order and combines them
        /// with BitConverter in the machine's byte order. On a little-endian machine, 0x78, 0x56,
        /// 0x34, 0x12 give 0x12345678.
        /// </summary>
        public uint HFCOUNT_CAL1
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFCOUNT_CAL1_LSB;
                bi32_16[1] = rawdata.HFCOUNT_CAL1_MID1;
                bi32_16[2] = rawdata.HFCOUNT_CAL1_MID2;
                bi32_16[3] = rawdata.HFCOUNT_CAL1_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFCOUNT_CAL2
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFCOUNT_CAL2_LSB;
                bi32_16[1] = rawdata.HFCOUNT_CAL2_MID1;
                bi32_16[2] = rawdata.HFCOUNT_CAL2_MID2;
                bi32_16[3] = rawdata.HFCOUNT_CAL2_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
         public uint REFCOUNT0
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.REFCOUNT0_LSB;
                bi32_16[1] = rawdata.REFCOUNT0_MID1;
                bi32_16[2] = rawdata.REFCOUNT0_MID2;
                bi32_16[3] = rawdata.REFCOUNT0_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint REFCOUNT1
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.REFCOUNT1_LSB;
                bi32_16[1] = rawdata.REFCOUNT1_MID1;
                bi32_16[2] = rawdata.REFCOUNT1_MID2;
                bi32_16[3] = rawdata.REFCOUNT1_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
      public uint HFCOUNT0_START
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFCOUNT0_START_LSB;
                bi32_16[1] = rawdata.HFCOUNT0_START_MID1;
                bi32_16[2] = rawdata.HFCOUNT0_START_MID2;
                bi32_16[3] = rawdata.HFCOUNT0_START_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFCOUNT0_STOP
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFCOUNT0_STOP_LSB;
                bi32_16[1] = rawdata.HFCOUNT0_STOP_MID1;
                bi32_16[2] = rawdata.HFCOUNT0_STOP_MID2;
                bi32_16[3] = rawdata.HFCOUNT0_STOP_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFCOUNT1_START
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFCOUNT1_START_LSB;
                bi32_16[1] = rawdata.HFCOUNT1_START_MID1;
                bi32_16[2] = rawdata.HFCOUNT1_START_MID2;
                bi32_16[3] = rawdata.HFCOUNT1_START_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFCOUNT1_STOP
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFCOUNT1_STOP_LSB;
                bi32_16[1] = rawdata.HFCOUNT1_STOP_MID1;
                bi32_16[2] = rawdata.HFCOUNT1_STOP_MID2;
                bi32_16[3] = rawdata.HFCOUNT1_STOP_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        /// <summary>
        /// Reassembles the first calibration phase code. The Value setter passes it through
        /// ufoCalcPhase and adds the resulting step to the count scaled by 18.
        /// </summary>
        public uint HFPHASE_CAL1_CMOS
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE_CAL1_LSB;
                bi32_16[1] = rawdata.HFPHASE_CAL1_MID1;
                bi32_16[2] = rawdata.HFPHASE_CAL1_MID2;
                bi32_16[3] = rawdata.HFPHASE_CAL1_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFPHASE_CAL1_NMOS
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE_CAL1_LSB;
                bi32_16[1] = rawdata.HFPHASE_CAL1_MID1;
                bi32_16[2] = rawdata.HFPHASE_CAL1_MID2;
                bi32_16[3] = rawdata.HFPHASE_CAL1_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFPHASE_CAL2_CMOS
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE_CAL2_LSB;
                bi32_16[1] = rawdata.HFPHASE_CAL2_MID1;
                bi32_16[2] = rawdata.HFPHASE_CAL2_MID2;
                bi32_16[3] = rawdata.HFPHASE_CAL2_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFPHASE_CAL2_NMOS
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE_CAL2_LSB;
                bi32_16[1] = rawdata.HFPHASE_CAL2_MID1;
                bi32_16[2] = rawdata.HFPHASE_CAL2_MID2;
                bi32_16[3] = rawdata.HFPHASE_CAL2_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        /// <summary>
        /// Phase code taken when register set 0 starts counting. Both the start and stop codes of a
        /// set are mapped by ufoCalcPhase, and either one mapping to D_EU suppresses that set's
        /// time.
        /// </summary>
        public uint HFPHASE0_START
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE0_START_LSB;
                bi32_16[1] = rawdata.HFPHASE0_START_MID1;
                bi32_16[2] = rawdata.HFPHASE0_START_MID2;
                bi32_16[3] = rawdata.HFPHASE0_START_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFPHASE0_STOP
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE0_STOP_LSB;
                bi32_16[1] = rawdata.HFPHASE0_STOP_MID1;
                bi32_16[2] = rawdata.HFPHASE0_STOP_MID2;
                bi32_16[3] = rawdata.HFPHASE0_STOP_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFPHASE1_START
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE1_START_LSB;
                bi32_16[1] = rawdata.HFPHASE1_START_MID1;
                bi32_16[2] = rawdata.HFPHASE1_START_MID2;
                bi32_16[3] = rawdata.HFPHASE1_START_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public uint HFPHASE1_STOP
        {
            get
            {
                byte[] bi32_16 = { 0x00, 0x00, 0x00, 0x00 };
                bi32_16[0] = rawdata.HFPHASE1_STOP_LSB;
                bi32_16[1] = rawdata.HFPHASE1_STOP_MID1;
                bi32_16[2] = rawdata.HFPHASE1_STOP_MID2;
                bi32_16[3] = rawdata.HFPHASE1_STOP_MSB;
                return BitConverter.ToUInt32(bi32_16, 0);
            }
        }
        public byte ID
        {
            get { return rawdata.ID; }
        }
        public byte NR
        {
            get { return rawdata.NR; }
        }
        public byte SEQ
        {
            get { return rawdata.SEQ; }
        }
        /// <summary>
        /// Return the stored results without recomputing anything, so they reflect the last 0x91 or
        /// 0x92 frame.
        /// </summary>
        public double ttud
        {
            get { return _ttud; }

        }

        public double ttdu
        {
            get { return _ttdu; }
        }
        /// <summary>
        /// Splits the stage-one gain word into a row index (bits 5 to 8) and a column index (bits 0
        /// to 4) and returns the matching table entry. Example: a word of 0x0025 gives column 0x25
        /// &amp; 0x1F = 5 and row (0x25 &amp; 0x1E0) &gt;&gt; 5 = 1, so the result is stage1_gm1[5]
        /// = 6.59. Bits 9 and above do not affect the result.
        /// </summary>
        public double amp
        {
            get
            {
                byte i_stage1 = ((byte)(AG_STAGE1_AUTO & 0x01F));    //0-31
                byte j_stage1 = ((byte)((AG_STAGE1_AUTO & 0x01E0) >> 5));//0-15
                byte k_stage1 = ((byte)((AG_STAGE1_AUTO & 0x0E00) >> 9));//0-7

                double retVal = Double.NaN;

                // The 4-bit mask leaves only values 0 to 15, and each has a case, so retVal is
                // always replaced and NaN is never returned.
                switch (j_stage1)
                {
                    case 0:
                        retVal = stage1_gm0[i_stage1];
                        break;
                    case 1:
                        retVal = stage1_gm1[i_stage1];
                        break;
                    case 2:
                        retVal = stage1_gm2[i_stage1];
                        break;
                    case 3:
                        retVal = stage1_gm3[i_stage1];
                        break;
                    case 4:
                        retVal = stage1_gm4[i_stage1];
                        break;
                    case 5:
                        retVal = stage1_gm5[i_stage1];
                        break;
                    case 6:
                        retVal = stage1_gm6[i_stage1];
                        break;
                    case 7:
                        retVal = stage1_gm7[i_stage1];
                        break;
                    case 8:
                        retVal = stage1_gm8[i_stage1];
                        break;
                    case 9:
                        retVal = stage1_gm9[i_stage1];
                        break;
                    case 10:
                        retVal = stage1_gm10[i_stage1];
                        break;
                    case 11:
                        retVal = stage1_gm11[i_stage1];
                        break;
                    case 12:
                        retVal = stage1_gm12[i_stage1];
                        break;
                    case 13:
                        retVal = stage1_gm13[i_stage1];
                        break;
                    case 14:
                        retVal = stage1_gm14[i_stage1];
                        break;
                    case 15:
                        retVal = stage1_gm15[i_stage1];
                        break;
                }


                return retVal;

            }
        }

        /// <summary>
        /// Maps a phase code to a step number by exact match. Most steps accept one or two codes,
        /// 0x054 gives -1, 0x155 gives 17, and any other value gives D_EU (127). Callers add the
        /// step to a count multiplied by 18: a count of 100 with code 0x152 becomes 100 * 18 + 2 =
        /// 1802.
        /// </summary>
        public int ufoCalcPhase(uint hfphase)
        {
            sbyte temp;

            switch (hfphase)
            {
                case 0x154: temp = 0; break;
                case 0x150:
                case 0x156: temp = 1; break;
                case 0x152: temp = 2; break;
                case 0x142:
                case 0x15A: temp = 3; break;
                case 0x14A: temp = 4; break;
                case 0x10A:
                case 0x16A: temp = 5; break;
                case 0x12A: temp = 6; break;
                case 0x155: temp = 17; break;

                case 0x02A:
                case 0x1AA: temp = 7; break;
                case 0x0AA: temp = 8; break;
                case 0x0A8:
                case 0x0AB: temp = 9; break;
                case 0x0A9: temp = 10; break;
                case 0x0A1:
                case 0x0AD: temp = 11; break;
                case 0x0A5: temp = 12; break;
                case 0x085:
                case 0x0B5: temp = 13; break;
                case 0x095: temp = 14; break;
                case 0x015:
                case 0x0D5: temp = 15; break;
                case 0x055: temp = 16; break;

                case 0x054: temp = -1; break;

                default: temp = D_EU; break;
            }

            // The sbyte widens to int here, so D_EU comes back as 127 and callers compare against
            // it directly.
            return temp;
        }


        /// <summary>
        /// Assigning a frame decodes it and, for 0x92 frames, recomputes the results at once, so
        /// the getters need no separate call. Every frame must have at least 10 bytes, 0x91 frames
        /// at least 34 and 0x92 frames at least 66. A shorter list makes the List indexer throw out
        /// of the setter, after the earlier fields have already been overwritten.
        /// </summary>
        public List<Byte> Value
        {
            set
            {
                //set the raw data structure
                rawdata.ID = value[0];
                rawdata.REV = value[1];
                rawdata.NR = value[2];
                rawdata.SEQ = value[3];

                rawdata.AG_STATUS_LSB = value[4];
                rawdata.AG_STATUS_MSB = value[5];

                rawdata.AG_STAGE1_AUTO_LSB = value[6];
                rawdata.AG_STAGE1_AUTO_MSB = value[7];

                rawdata.AG_STAGE2_LSB = value[8];
                rawdata.AG_STAGE2_MSB = value[9];

                // Only the two known IDs read past byte 9. For any other ID, all later fields and
                // results keep their previous values.
                switch (rawdata.ID)         
                {
                    case DATA_TYPE_UFODATA:     //0x91
                        // 0x91 frames carry three 8-byte doubles in place of registers: bytes 10
                        // to 17 hold the calibration constant, 18 to 25 hold ttud and 26 to 33
                        // hold ttdu, each decoded by BitConverter in the machine's byte order. One
                        // loop fills all three arrays because they have the same length.
                        Byte[] ttud = new byte[8];
                        Byte[] ttdu = new byte[8];
                        Byte[] cCount = new byte[8];

                        for (int i = 0; i < ttud.Length; i++)
                        {
                            cCount[i] = value[10 + i];
                            ttud[i] = value[18 + i];
                            ttdu[i] = value[26 + i];

                        }
                        double constFloat = BitConverter.ToDouble(cCount, 0);
                        // The cast truncates toward zero, so a sent value of 38.9 is stored as 38.
                        _hfConst = (int)constFloat;
                        _ttud = BitConverter.ToDouble(ttud, 0);
                        _ttdu = BitConverter.ToDouble(ttdu, 0);

                        break;
                    case DATA_TYPE_RAWDATA:
                        // Bytes 10 to 65 fill the fourteen registers in struct order, four bytes
                        // each, LSB first. These reads happen before the try block below, so an
                        // index error here leaves the setter rather than being swallowed.
                        rawdata.HFCOUNT_CAL1_LSB = value[10];
                        rawdata.HFCOUNT_CAL1_MID1 = value[11];
                        rawdata.HFCOUNT_CAL1_MID2 = value[12];
                        rawdata.HFCOUNT_CAL1_MSB = value[13];

                        rawdata.HFPHASE_CAL1_LSB = value[14];
                        rawdata.HFPHASE_CAL1_MID1 = value[15];
                        rawdata.HFPHASE_CAL1_MID2 = value[16];
                        rawdata.HFPHASE_CAL1_MSB = value[17];

                        rawdata.HFCOUNT_CAL2_LSB = value[18];
                        rawdata.HFCOUNT_CAL2_MID1 = value[19];
                        rawdata.HFCOUNT_CAL2_MID2 = value[20];
                        rawdata.HFCOUNT_CAL2_MSB = value[21];

                        rawdata.HFPHASE_CAL2_LSB = value[22];
                        rawdata.HFPHASE_CAL2_MID1 = value[23];
                        rawdata.HFPHASE_CAL2_MID2 = value[24];
                        rawdata.HFPHASE_CAL2_MSB = value[25];

                        rawdata.REFCOUNT0_LSB = value[26];
                        rawdata.REFCOUNT0_MID1 = value[27];
                        rawdata.REFCOUNT0_MID2 = value[28];
                        rawdata.REFCOUNT0_MSB = value[29];

                        rawdata.HFCOUNT0_START_LSB = value[30];
                        rawdata.HFCOUNT0_START_MID1 = value[31];
                        rawdata.HFCOUNT0_START_MID2 = value[32];
                        rawdata.HFCOUNT0_START_MSB = value[33];

                        rawdata.HFPHASE0_START_LSB = value[34];
                        rawdata.HFPHASE0_START_MID1 = value[35];
                        rawdata.HFPHASE0_START_MID2 = value[36];
                        rawdata.HFPHASE0_START_MSB = value[37];

                        rawdata.HFCOUNT0_STOP_LSB = value[38];
                        rawdata.HFCOUNT0_STOP_MID1 = value[39];
                        rawdata.HFCOUNT0_STOP_MID2 = value[40];
                        rawdata.HFCOUNT0_STOP_MSB = value[41];

                        rawdata.HFPHASE0_STOP_LSB = value[42];
                        rawdata.HFPHASE0_STOP_MID1 = value[43];
                        rawdata.HFPHASE0_STOP_MID2 = value[44];
                        rawdata.HFPHASE0_STOP_MSB = value[45];

                        rawdata.REFCOUNT1_LSB = value[46];
                        rawdata.REFCOUNT1_MID1 = value[47];
                        rawdata.REFCOUNT1_MID2 = value[48];
                        rawdata.REFCOUNT1_MSB = value[49];

                        rawdata.HFCOUNT1_START_LSB = value[50];
                        rawdata.HFCOUNT1_START_MID1 = value[51];
                        rawdata.HFCOUNT1_START_MID2 = value[52];
                        rawdata.HFCOUNT1_START_MSB = value[53];

                        rawdata.HFPHASE1_START_LSB = value[54];
                        rawdata.HFPHASE1_START_MID1 = value[55];
                        rawdata.HFPHASE1_START_MID2 = value[56];
                        rawdata.HFPHASE1_START_MSB = value[57];

                        rawdata.HFCOUNT1_STOP_LSB = value[58];
                        rawdata.HFCOUNT1_STOP_MID1 = value[59];
                        rawdata.HFCOUNT1_STOP_MID2 = value[60];
                        rawdata.HFCOUNT1_STOP_MSB = value[61];

                        rawdata.HFPHASE1_STOP_LSB = value[62];
                        rawdata.HFPHASE1_STOP_MID1 = value[63];
                        rawdata.HFPHASE1_STOP_MID2 = value[64];
                        rawdata.HFPHASE1_STOP_MSB = value[65];





                        // calculation of raw data 


                        measDataType md = new measDataType();

                        try
                        {
                            


                            // The uint counts are cast to int before scaling. After the next
                            // steps, HF1 and HF2 each hold the count times 18 plus the mapped
                            // phase step.
                            md.HF1 = (int)HFCOUNT_CAL1;
                            md.HF2 = (int)HFCOUNT_CAL2;

                            md.HF1 = md.HF1 * 18;
                            md.HF2 = md.HF2 * 18;

                            
                              
                            // Each count was multiplied by 18 above, and the phase step is added
                            // onto that scale. If the phase value is unknown, ufoCalcPhase returns
                            // 127 (D_EU), and hfConst is then set to 0 below.
                            md.HF1 += ufoCalcPhase(HFPHASE_CAL1_CMOS);
                            md.HF2 += ufoCalcPhase(HFPHASE_CAL2_CMOS);

                            // Example: HFCOUNT_CAL1 = 100 with code 0x154 (step 0) gives 1800, and
                            // HFCOUNT_CAL2 = 102 with code 0x152 (step 2) gives 1838, so hfConst =
                            // 38.
                            _hfConst = md.HF2 - md.HF1;
                            // The check runs after the subtraction because the 127 already added
                            // from an unknown code would distort the difference. The constant is
                            // therefore cleared, which also suppresses both times below.
                            if (ufoCalcPhase(HFPHASE_CAL1_CMOS) == D_EU || ufoCalcPhase(HFPHASE_CAL2_CMOS) == D_EU)
                            {
                                _hfConst = 0;
                            }

                            // Reset first so that a frame whose calibration or phase codes are
                            // unusable reports 0.0, not the previous frame's times.
                            _ttud = 0.0;
                            _ttdu = 0.0;


                            // Skips both times when the constant is zero. That covers an unknown
                            // calibration phase and equal scaled calibration values, and it keeps
                            // the division below from dividing by zero.
                            if (this._hfConst != 0)
                            {
                                
                                
                                // Start minus stop, both on the scale of counts times 18. The
                                // mixed uint and int sum is evaluated as long and then cast to
                                // int, so a stop value larger than the start gives a negative time
                                // offset.
                                int uTime = (int)(HFCOUNT0_START * 18 + this.ufoCalcPhase(HFPHASE0_START) - (HFCOUNT0_STOP * 18 + this.ufoCalcPhase(HFPHASE0_STOP)));
                                // Example: REFCOUNT0 = 5000, uTime = 180 and hfConst = 36 give
                                // 5000 + 2.0*180/36 = 5010. With REFCLK = 1000 and LOOPC = 5, that
                                // is 5010 / 5000 = 1.002. The 2.0 keeps the division in floating
                                // point, so 180/36 is not truncated. An unknown start or stop phase
                                // leaves the time at 0.0.
                                if (this.ufoCalcPhase(HFPHASE0_START) != D_EU && this.ufoCalcPhase(HFPHASE0_STOP) != D_EU)
                                {
                                    _ttud = (REFCOUNT0 + 2.0 * uTime / this._hfConst) / ((ulong)this._REFCLK * (ulong)this._LOOPC);
                                }

                                
                                // Register set 1 repeats the set 0 steps with its own counts,
                                // phases and REFCOUNT1, but reuses the same calibration constant.
                                // A bad phase in one set zeroes only that set's time.
                                uTime = (int)(HFCOUNT1_START * 18 + this.ufoCalcPhase(HFPHASE1_START) - (HFCOUNT1_STOP * 18 + this.ufoCalcPhase(HFPHASE1_STOP)));
                                if (this.ufoCalcPhase(HFPHASE1_START) != D_EU && this.ufoCalcPhase(HFPHASE1_STOP) != D_EU)
                                {
                                    _ttdu = (REFCOUNT1 + 2.0 * uTime / this._hfConst) / ((ulong)this._REFCLK * (ulong)this._LOOPC);
                                }

                            }

                           
                            // Writes one log line per 0x92 frame after the results are stored. An
                            // exception while writing, such as writing after Close, is caught and
                            // ignored below, so the stored results are kept.
                            if (_saveCalc)
                            {
                                // Two-digit year, month and day, a colon, then 24-hour hours,
                                // minutes and seconds, all from the local clock.
                                String time = String.Format("{0:yyMMdd:HHmmss}", DateTime.Now);

                                // Columns are tab-separated: timestamp, NR, SEQ, amp, hfConst,
                                // ttud, ttdu. InvariantCulture keeps a point as the decimal
                                // separator whatever the system locale, so the file parses the
                                // same everywhere.
                                sw_DEBUG.WriteLine(time + "\t{0}" + "\t{1}" + "\t{2}" + "\t{3}" +
                                    "\t{4}" + "\t{5}", this.NR.ToString(CultureInfo.InvariantCulture), this.SEQ.ToString(CultureInfo.InvariantCulture),
                                    this.amp.ToString(CultureInfo.InvariantCulture), this._hfConst.ToString(CultureInfo.InvariantCulture), this._ttud.ToString(CultureInfo.InvariantCulture),
                                    this._ttdu.ToString(CultureInfo.InvariantCulture));
                            }




                        }
                        catch (Exception)
                        {
                            //don't do anything because update every 0.25s -> log file... to big !!!
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the constant from the last 0x91 or 0x92 frame. After a 0x92 frame, 0 signals
        /// that ttud and ttdu were left at 0.0.
        /// </summary>
        public int hfConst
        {
            get
            {
                return _hfConst;
            }
        }

    }



}
