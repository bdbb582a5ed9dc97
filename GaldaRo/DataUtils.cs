using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace GaldaRo
{
    /// <summary>
    /// Byte packing for ZEP, pcap and PSD data. In the 16, 32 and 64 bit calls msbFirst true means
    /// most significant byte first (network order), false least significant first. The ref bool is
    /// an out-of-room flag: a load that does not fit writes nothing and an unload past the end
    /// returns 0; both set the flag, leave the index alone and do not throw.
    /// </summary>
    public class DataUtils
    {
        private const string moduleName = "DataUtils";

        #region Load

        public void Load8Bits(ref byte[] data, ref int index, byte value, ref bool missed)
        {
            LoadBytes(data, ref index, new byte[] { value }, ref missed);
        }

        public void Load8Bits(ref List<byte> data, ref int index, byte value, ref bool missed)
        {
            LoadBytes(data, ref index, new byte[] { value }, ref missed);
        }

        public void Load16Bits(ref byte[] data, ref int index, UInt16 value, ref bool missed, bool msbFirst)
        {
            LoadBytes(data, ref index, OrderBytes(BitConverter.GetBytes(value), msbFirst), ref missed);
        }

        public void Load32Bits(ref byte[] data, ref int index, UInt32 value, ref bool missed, bool msbFirst)
        {
            LoadBytes(data, ref index, OrderBytes(BitConverter.GetBytes(value), msbFirst), ref missed);
        }

        public void Load64Bits(ref List<byte> data, ref int index, UInt64 value, ref bool missed, bool msbFirst)
        {
            LoadBytes(data, ref index, OrderBytes(BitConverter.GetBytes(value), msbFirst), ref missed);
        }

        public void LoadDataBytes(ref byte[] data, ref int index, byte[] bytes, ref bool missed)
        {
            LoadBytes(data, ref index, bytes, ref missed);
        }

        private void LoadBytes(byte[] data, ref int index, byte[] bytes, ref bool missed)
        {
            if ((index < 0) || ((index + bytes.Length) > data.Length))
            {
                missed = true;
                return;
            }
            Array.Copy(bytes, 0, data, index, bytes.Length);
            index += bytes.Length;
        }

        // A list grows, so the bytes are inserted at the index.
        private void LoadBytes(List<byte> data, ref int index, byte[] bytes, ref bool missed)
        {
            if ((index < 0) || (index > data.Count))
            {
                missed = true;
                return;
            }
            data.InsertRange(index, bytes);
            index += bytes.Length;
        }

        #endregion

        #region Unload

        public byte Unload8Bits(byte[] data, ref int index, ref bool missed)
        {
            byte[] bytes = UnloadBytes(data, 1, ref index, ref missed);
            return ((bytes == null) ? (byte)0 : bytes[0]);
        }

        public UInt16 Unload16Bits(byte[] data, ref int index, ref bool missed, bool msbFirst)
        {
            byte[] bytes = UnloadBytes(data, 2, ref index, ref missed);
            return ((bytes == null) ? (UInt16)0 : BitConverter.ToUInt16(OrderBytes(bytes, msbFirst), 0));
        }

        public UInt64 Unload64Bits(byte[] data, ref int index, ref bool missed, bool msbFirst)
        {
            byte[] bytes = UnloadBytes(data, 8, ref index, ref missed);
            return ((bytes == null) ? 0 : BitConverter.ToUInt64(OrderBytes(bytes, msbFirst), 0));
        }

        public void UnloadDataBytes(byte[] src, int count, ref int index, ref List<byte> dst, ref bool missed)
        {
            byte[] bytes = UnloadBytes(src, count, ref index, ref missed);
            if (bytes != null)
            {
                dst.AddRange(bytes);
            }
        }

        // Returns null when the bytes run past the end of data.
        private byte[] UnloadBytes(byte[] data, int count, ref int index, ref bool missed)
        {
            if ((index < 0) || (count < 0) || ((index + count) > data.Length))
            {
                missed = true;
                return null;
            }
            byte[] bytes = new byte[count];
            Array.Copy(data, index, bytes, 0, count);
            index += count;
            return bytes;
        }

        // BitConverter works in host order; the bytes are reversed when the wanted order differs.
        // Reversing twice restores them, so this serves both loads and unloads.
        private byte[] OrderBytes(byte[] bytes, bool msbFirst)
        {
            if (BitConverter.IsLittleEndian == msbFirst)
            {
                Array.Reverse(bytes);
            }
            return bytes;
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Reverses the bit order inside each of count bytes from start, stopping at the array's
        /// end. Example: 0x01 becomes 0x80 and 0x0F becomes 0xF0.
        /// </summary>
        public void ReverseByteBits(ref byte[] data, int start, int count)
        {
            for (int i = start; (i < (start + count)) && (i < data.Length); i++)
            {
                byte value = data[i];
                byte reversed = 0;
                for (int bit = 0; bit < 8; bit++)
                {
                    reversed = (byte)((reversed << 1) | (value & 1));
                    value >>= 1;
                }
                data[i] = reversed;
            }
        }

        public byte[] GetReverseBytes(byte[] data)
        {
            byte[] reversed = (byte[])data.Clone();
            Array.Reverse(reversed);
            return reversed;
        }

        // Upper-case hex, two digits a byte: { 0x0A, 0xFF } gives "0AFF".
        public string GetStringFromBytes(byte[] data)
        {
            return BitConverter.ToString(data).Replace("-", "");
        }

        // "0AFF" gives { 0x0A, 0xFF }; an odd digit count gives an empty array.
        public byte[] GetBytesFromString(string hex)
        {
            if ((hex.Length % 2) != 0)
            {
                return new byte[0];
            }
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return data;
        }

        /// <summary>
        /// The marshalled bytes of a struct, in host order.
        /// </summary>
        public byte[] StructureToByteArray(object obj)
        {
            int length = Marshal.SizeOf(obj);
            byte[] data = new byte[length];
            IntPtr ptr = Marshal.AllocHGlobal(length);
            try
            {
                Marshal.StructureToPtr(obj, ptr, false);
                Marshal.Copy(ptr, data, 0, length);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
            return data;
        }

        #endregion
    }
}
