/*
 * Public entry point that builds a CebalInterface and forwards callback registration, and the
 * sniffer start, pause, check and exit calls, to it or to its sniffer. Board listing bypasses the
 * interface. Each listing method calls EnumEbs, which queries the native library again under the
 * shared mutex and rebuilds the shared board list, so results show the boards present at that
 * moment. Disposing this object disposes the interface, which disposes its flash and sniffer
 * objects.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Ossia.Osi.Cebal.Native;

#pragma warning disable 436

namespace LansaFen
{
	public class CebalManaged : IDisposable
	{
		private readonly CebalInterface m_cebalInterface;

		public CebalManaged()
		{
			m_cebalInterface = new CebalInterface();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool CommonSetMsgCallback(CebalCommon.UserMsgDelegate func)
		{
			// This sets the callback on the interface object's own CebalCommon instance, not on
			// its sniffer or flash objects.
			return m_cebalInterface.SetCommonMsgCallback(func);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SnifferSetMsgCallback(CebalCommon.UserMsgDelegate func)
		{
			return m_cebalInterface.m_cebalSniffer.SetMsgCallback(func);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SnifferSetDataCallback(SnifferDataDelegate func)
		{
			return m_cebalInterface.m_cebalSniffer.SetDataCallback(func);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SnifferSetProblemCallback(SnifferProblemDelegate func)
		{
			return m_cebalInterface.m_cebalSniffer.SetProblemCallback(func);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SnifferStart(CebalShared.SnifferCfg snifferCfg)
		{
			return m_cebalInterface.m_cebalSniffer.Start(snifferCfg);
		}

		public void SnifferPause()
		{
			m_cebalInterface.m_cebalSniffer.Pause();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public bool SnifferCheckForPaused()
		{
			return m_cebalInterface.m_cebalSniffer.CheckForPaused();
		}

		public void SnifferExit()
		{
			m_cebalInterface.m_cebalSniffer.Exit();
		}

		/// <summary>
		/// Lists the boards. With an array passed in, they fill it from slot 0 and the slots after
		/// the last board are left alone; with null, a new array of one entry a board is returned.
		/// </summary>
		public void GetEnumEbsStruct(ref CebalShared.SharedEbInfo[] sharedEbInfo)
		{
			CebalShared.SharedEbInfo[] availEbInfo = EnumEbs();
			if (sharedEbInfo == null)
			{
				sharedEbInfo = new CebalShared.SharedEbInfo[availEbInfo.Length];
			}
			// CopyTo throws ArgumentException when a passed-in array is shorter than the board
			// count. With no boards, nothing is copied and a null input becomes an empty array.
			availEbInfo.CopyTo(sharedEbInfo, 0);
		}

		/// <summary>
		/// One line of text a board.
		/// </summary>
		public void GetEnumEbsStrings(ref string[] ebStrings)
		{
			CebalShared.SharedEbInfo[] availEbInfo = EnumEbs();
			ebStrings = new string[availEbInfo.Length];
			for (int i = 0; i < availEbInfo.Length; i++)
			{
				// Example: a board named Board with chip type 0x1A2, firmware id 0x12, revision 3
				// and usbDid 0xAB gives "Board, Chip 0x01A2, Fw 0x0012 / 0x0003, Usb Did 0x00AB".
				ebStrings[i] = availEbInfo[i].ebStr + ", " + availEbInfo[i].chipStr + ", Fw " + availEbInfo[i].fwStr + ", Usb Did 0x" + availEbInfo[i].usbDid.ToString("X4");
			}
		}

		/// <summary>
		/// The usbDid of board deviceNum. Throws if there is no such board.
		/// </summary>
		public uint GetDeviceId(int deviceNum)
		{
			// Each call enumerates the boards again, so deviceNum indexes the current list, which
			// may differ from an earlier listing if boards were added or removed.
			return EnumEbs()[deviceNum].usbDid;
		}

		/// <summary>
		/// Lists the boards from the native library into CebalCommon.m_availEbInfo, under the
		/// shared mutex, and returns that list.
		/// </summary>
		private unsafe CebalShared.SharedEbInfo[] EnumEbs()
		{
			// The stack buffer holds MAX_EB_COUNT native entries. The native call is told this
			// capacity, and its return value is used as the entry count.
			CebalEb* pCebalEb = stackalloc CebalEb[CebalShared.MAX_EB_COUNT];
			CebalCommon.m_createEbMutex.WaitOne();
			try
			{
				int count = CebalNative.EbEnum(pCebalEb, CebalShared.MAX_EB_COUNT);
				// Every call replaces the shared list with a new array, so arrays returned earlier
				// keep their old contents.
				CebalCommon.m_availEbInfo = new CebalShared.SharedEbInfo[count];
				for (int i = 0; i < count; i++)
				{
					CebalShared.SharedEbInfo ebInfo = new CebalShared.SharedEbInfo();
					ebInfo.ebType = pCebalEb[i].ebType;
					ebInfo.chipType = pCebalEb[i].chipType;
					ebInfo.fwId = pCebalEb[i].fwId;
					ebInfo.fwRev = pCebalEb[i].fwRev;
					ebInfo.usbDid = pCebalEb[i].usbDid;
					ebInfo.connected = (pCebalEb[i].connected != 0);
					ebInfo.started = (pCebalEb[i].started != 0);
					ebInfo.ebStr = new string(pCebalEb[i].name);
					ebInfo.chipStr = "Chip 0x" + ebInfo.chipType.ToString("X4");
					// Example: fwId 0x12 and fwRev 3 give "0x0012 / 0x0003", because X4 pads each
					// value to at least four hex digits.
					ebInfo.fwStr = "0x" + ebInfo.fwId.ToString("X4") + " / 0x" + ebInfo.fwRev.ToString("X4");
					CebalCommon.m_availEbInfo[i] = ebInfo;
				}
				return CebalCommon.m_availEbInfo;
			}
			finally
			{
				CebalCommon.m_createEbMutex.ReleaseMutex();
			}
		}

		private unsafe void Cleanup()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					Cleanup();
				}
				finally
				{
					m_cebalInterface.Dispose();
				}
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
