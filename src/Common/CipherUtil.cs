/*
 * Transforms a byte array in place with a keyed keystream and returns that same array; the key
 * needs at least three bytes.
 */
using System.Security.Cryptography;

internal static class CipherUtil
{
    public static byte[] ApplyKeystream(byte[] byteKey, byte[] byteData)
    {
        byte keyByte = byteKey[1];
        int length = byteData.Length;
        byte previous = (byte)(length + 11 ^ keyByte + 7);
        uint state = (uint)(byteKey[0] | byteKey[2] << 8) + (uint)(previous << 3);
        ushort bits = 0;
        for (int i = 0; i < length; i++)
        {
            // A linear congruential step runs on even indices, and its high 16 bits mask two
            // consecutive bytes, low byte first.
            if ((i & 1) == 0) { state = unchecked(state * 214013 + 2531011); bits = (ushort)(state >> 16); }
            byte mask = (byte)bits; bits >>= 8;
            byte current = byteData[i]; byteData[i] = (byte)((byte)(current ^ keyByte) ^ ((byte)(previous + 3) ^ mask)); previous = current;
        }
        return byteData;
    }
}
