namespace Telepathy
{
    public static class Utils
    {
        // helper function to convert an integer into a byte array (big endian)
        public static byte[] IntToBytesBigEndian(int value)
        {
            // Example: 258 gives {0x00, 0x00, 0x01, 0x02}; -1 gives four 0xFF bytes.
            return new byte[]
            {
                (byte)(value >> 24),
                (byte)(value >> 16),
                (byte)(value >> 8),
                (byte)value
            };
        }

        // same as above, but with a parameter to write into
        // -> this way the result can be reused later.
        public static void IntToBytesBigEndianNonAlloc(int value, byte[] bytes)
        {
            // bytes needs at least four elements; only the first four are written.
            bytes[0] = (byte)(value >> 24);
            bytes[1] = (byte)(value >> 16);
            bytes[2] = (byte)(value >> 8);
            bytes[3] = (byte)value;
        }

        public static int BytesToIntBigEndian(byte[] bytes)
        {
            // Reads only the first four bytes; a first byte of 0x80 or more gives a negative int.
            return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
        }
    }
}
