namespace DRAVIREN
{
    /// <summary>
    /// CRC-8 of the serial frames: CRC-8/MAXIM, reflected polynomial 0x8C, initial value 0 and no
    /// final XOR, so a frame checked together with its own check byte gives 0.
    /// </summary>
    public static class CRC_8
    {
        /// <summary>
        /// CRC of the first length bytes of buffer.
        /// </summary>
        public static byte CRC8(byte[] buffer, int length)
        {
            byte crc = 0;
            for (int i = 0; i < length; i++)
            {
                crc ^= buffer[i];
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x01) != 0 ? (byte)((crc >> 1) ^ 0x8C) : (byte)(crc >> 1);
                }
            }
            return crc;
        }
    }
}
