using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace drareria
{
    /// <summary>
    /// This class holds one decoded calc frame (packet types 0x9D and 0x9E). Each assignment to
    /// Value replaces the frame. Layout: byte 0 ID, 1 REV, 2 NR, 3 SEQ, 4 destination (6 is the
    /// upstream and 7 the downstream transit time), 5-12 the value in seconds as an 8-byte double.
    /// </summary>
    public class calcdataClass
    {
        private byte _ID = 0;
        private byte _DST = 0;
        private double _VAL = 0;

        /// <summary>
        /// The path and point number are taken like rawdataClass's. Nothing is saved from calc
        /// frames, so no file is opened.
        /// </summary>
        public calcdataClass(string filepathStr, int pointNr)
        {
            Debug.WriteLine("Constructor");
        }

        /// <summary>
        /// A list shorter than 13 bytes throws ArgumentOutOfRangeException while the bytes are
        /// being copied.
        /// </summary>
        public List<Byte> Value
        {
            set
            {
                _ID = value[0];
                _DST = value[4];

                Byte[] val = new byte[8];
                for (int i = 0; i < val.Length; i++)
                {
                    val[i] = value[5 + i];
                }
                // BitConverter uses the host byte order, as for the 0x91 doubles in rawdataClass.
                _VAL = BitConverter.ToDouble(val, 0);
            }
        }

        public byte id
        {
            get { return _ID; }
        }

        public byte dst
        {
            get { return _DST; }
        }

        public double val
        {
            get { return _VAL; }
        }
    }
}
