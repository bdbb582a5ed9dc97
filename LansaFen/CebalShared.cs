/*
 * Groups the data types passed between callers and the board code: board info, sniffer and flash
 * configuration, status and message enums, and size constants. The private constructor stops code
 * outside the class from creating instances, so the class serves only as a container for its
 * nested members. Two delegates declared outside the class define the sniffer packet and problem
 * callbacks.
 */
using System;

#pragma warning disable 436

namespace LansaFen
{
	public class CebalShared : IDisposable
	{
		public class SharedEbInfo
		{
			public ushort ebType;

			public ushort chipType;

			public ushort fwId;

			public ushort fwRev;

			public ushort usbDid;

			public bool connected;

			public bool started;

			/// <summary>
			/// EnumEbs fills the three strings from the numeric fields and the native name.
			/// </summary>
			public string ebStr;

			public string chipStr;

			public string fwStr;
		}

		public class Registers
		{
			public int length;

			public uint[] regValue;
		}

		public class Ble
		{
			public bool useInitAddr;

			public int initAddrLength;

			public byte[] initAddr;
		}

		public class SnifferCfg
		{
			public int deviceNum;

			public int maxOtaPacketSize;

			public RadioType radioType;

			public sbyte channelNum;

			public ushort usbDid;

			public Registers registers;

			public Ble ble;
		}

		public class FlashCfg
		{
			public int deviceNum;

			public bool verifyImage;

			public bool resetAndWait;

			public bool retainIeeeAddr;

			public int flashSize;

			public sbyte[] hexFilename;
		}

		/// <summary>
		/// The values are explicit, so each member keeps its number even if the members are
		/// reordered.
		/// </summary>
		public enum FlashStatus
		{
			Complete = 0,
			Error = 1,
			Reading = 2,
			Erase = 3,
			Program = 4,
			Verify = 5
		}

		public enum InterfaceStatus
		{
			Unknown = 0,
			Available = 1,
			NotAvailable = 2,
			Duplicate = 3
		}

		public enum MsgTypes
		{
			Fatal = 0,
			Error = 1,
			Warning = 2,
			Info = 3,
			Debug = 4
		}

		public enum MAC_ADDR_LOCATION
		{
			LOC_PRIMARY = 1,
			LOC_SECONDARY = 2
		}

		public enum RadioType
		{
			DisplayOnly = 0,
			Registers8_8 = 1,
			Registers16_8 = 2,
			IE802_15_4__2_4GHz = 3,
			BLE = 4
		}

		public enum ThreadInfo
		{
			SnifferThreadAbort = 0
		}

		/// <summary>
		/// This is the buffer capacity that EnumEbs passes to the native enumeration call.
		/// </summary>
		public const int MAX_EB_COUNT = 512;

		public const int INITIATOR_ADDRESS_SIZE = 6;

		public const int IEEE_ADDR_LENGTH = 8;

		private CebalShared()
		{
		}

		private unsafe void Cleanup()
		{
		}

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				Cleanup();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	/// <summary>
	/// The bool result is marshalled as a single byte.
	/// </summary>
	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	public delegate bool SnifferDataDelegate(byte[] packetBuffer);

	public delegate void SnifferProblemDelegate(CebalShared.ThreadInfo snifferInfo);
}
