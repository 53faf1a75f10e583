namespace drareria
{
    /// <summary>
    /// CRC-16/IBM: reflected polynomial 0xA001, initial value 0, no final xor. Run over a frame
    /// whose checksum is appended low byte first, it gives 0 for an intact frame.
    /// </summary>
    public class Crc16
    {
        const ushort POLYNOMIAL_IBM = 0xA001;

        public ushort ComputeChecksum_ibm(byte[] bytes, int start, int length)
        {
            ushort crc = 0;
            for (int i = start; i < start + length; i++)
            {
                crc ^= bytes[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    if ((crc & 0x0001) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ POLYNOMIAL_IBM);
                    }
                    else
                    {
                        crc >>= 1;
                    }
                }
            }
            return crc;
        }
    }
}
