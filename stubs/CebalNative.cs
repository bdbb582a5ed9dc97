// Stand-in for the native sniffer-board library and the USB sniffer boards it drives. Neither can
// be had here, so this managed code takes their place behind the same pointers LansaFen holds.
// The boards come from the text file named by the environment variable CEBAL_STUB_BOARDS, one
// board a line: usbDid ebType chipType fwId fwRev name packetFile (numbers in hex, packetFile
// relative to the boards file, '#' starts a comment). With the variable unset or the file missing
// no boards are found. An open board delivers the packets of its packet file (one packet a line as
// hex bytes: 8-byte little-endian timestamp, length byte, frame) once, in order, a few milliseconds
// apart, then nothing more until it is closed. If its packet file is missing, reading it fails.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Ossia.Osi.Cebal.Native
{
	/// <summary>
	/// One board as the library lists it. name is a zero-terminated string.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct CebalEb
	{
		public ushort ebType;

		public ushort chipType;

		public ushort fwId;

		public ushort fwRev;

		public ushort usbDid;

		public byte connected;

		public byte started;

		public fixed sbyte name[32];
	}

	/// <summary>
	/// The sniffer open on one board. handle keys the stand-in's managed state of that board.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public unsafe struct PsnAccessCebal
	{
		public int handle;

		public CebalEb* pCebalEb;

		public byte radioType;

		public sbyte channelNum;
	}

	public static unsafe class CebalNative
	{
		private const string boardsVariable = "CEBAL_STUB_BOARDS";

		private const int packetGapMs = 5;

		private class OpenBoard
		{
			public ushort usbDid;

			public Queue<byte[]> packets;
		}

		private static Dictionary<int, OpenBoard> openBoards = new Dictionary<int, OpenBoard>();

		private static int nextHandle = 1;

		/// <summary>
		/// Fills pCebalEb with up to maxCount boards and returns how many.
		/// </summary>
		public static int EbEnum(CebalEb* pCebalEb, int maxCount)
		{
			List<string[]> boards = ReadBoards();
			int count = Math.Min(boards.Count, maxCount);
			for (int i = 0; i < count; i++)
			{
				FillEb(pCebalEb + i, boards[i]);
			}
			return count;
		}

		/// <summary>
		/// Opens the sniffer on board deviceNum; null if there is no such board. The radio settings
		/// are kept or ignored: there is no radio to set up.
		/// </summary>
		public static PsnAccessCebal* SnifferOpen(int deviceNum, byte radioType, sbyte channelNum, uint* pRegValue, int regCount, byte* pInitAddr, int initAddrLength)
		{
			List<string[]> boards = ReadBoards();
			if ((deviceNum < 0) || (deviceNum >= boards.Count))
			{
				return null;
			}
			OpenBoard board = new OpenBoard();
			board.usbDid = Convert.ToUInt16(boards[deviceNum][0], 16);
			if (File.Exists(boards[deviceNum][6]))
			{
				board.packets = new Queue<byte[]>();
				foreach (string line in File.ReadAllLines(boards[deviceNum][6]))
				{
					string[] fields = Fields(line);
					if (fields.Length > 0)
					{
						board.packets.Enqueue(Array.ConvertAll(fields, field => Convert.ToByte(field, 16)));
					}
				}
			}
			PsnAccessCebal* pPsnAccessCebal = (PsnAccessCebal*)Marshal.AllocHGlobal(sizeof(PsnAccessCebal));
			pPsnAccessCebal->pCebalEb = (CebalEb*)Marshal.AllocHGlobal(sizeof(CebalEb));
			pPsnAccessCebal->radioType = radioType;
			pPsnAccessCebal->channelNum = channelNum;
			lock (openBoards)
			{
				pPsnAccessCebal->handle = nextHandle++;
				openBoards[pPsnAccessCebal->handle] = board;
			}
			FillEb(pPsnAccessCebal->pCebalEb, boards[deviceNum]);
			return pPsnAccessCebal;
		}

		/// <summary>
		/// Copies the next packet into buffer and returns its length; 0 when none came within
		/// timeoutMs; -1 when reading fails (no packet file, or the packet does not fit).
		/// </summary>
		public static int SnifferRead(PsnAccessCebal* pPsnAccessCebal, byte[] buffer, int timeoutMs)
		{
			OpenBoard board;
			lock (openBoards)
			{
				board = openBoards[pPsnAccessCebal->handle];
			}
			if (board.packets == null)
			{
				return -1;
			}
			if (board.packets.Count == 0)
			{
				Thread.Sleep(timeoutMs);
				return 0;
			}
			Thread.Sleep(packetGapMs);
			byte[] packet = board.packets.Dequeue();
			if (packet.Length > buffer.Length)
			{
				return -1;
			}
			packet.CopyTo(buffer, 0);
			return packet.Length;
		}

		/// <summary>
		/// Closes the sniffer and frees pPsnAccessCebal and its board.
		/// </summary>
		public static void SnifferClose(PsnAccessCebal* pPsnAccessCebal)
		{
			lock (openBoards)
			{
				openBoards.Remove(pPsnAccessCebal->handle);
			}
			Marshal.FreeHGlobal((IntPtr)pPsnAccessCebal->pCebalEb);
			Marshal.FreeHGlobal((IntPtr)pPsnAccessCebal);
		}

		/// <summary>
		/// The boards file's lines as fields, with packetFile made a full path.
		/// </summary>
		private static List<string[]> ReadBoards()
		{
			List<string[]> boards = new List<string[]>();
			string boardsFile = Environment.GetEnvironmentVariable(boardsVariable);
			if (File.Exists(boardsFile))
			{
				string folder = Path.GetDirectoryName(Path.GetFullPath(boardsFile));
				foreach (string line in File.ReadAllLines(boardsFile))
				{
					string[] fields = Fields(line);
					if (fields.Length > 0)
					{
						fields[6] = Path.Combine(folder, fields[6]);
						boards.Add(fields);
					}
				}
			}
			return boards;
		}

		private static string[] Fields(string line)
		{
			int comment = line.IndexOf('#');
			return (comment < 0 ? line : line.Substring(0, comment)).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static void FillEb(CebalEb* pCebalEb, string[] board)
		{
			pCebalEb->usbDid = Convert.ToUInt16(board[0], 16);
			pCebalEb->ebType = Convert.ToUInt16(board[1], 16);
			pCebalEb->chipType = Convert.ToUInt16(board[2], 16);
			pCebalEb->fwId = Convert.ToUInt16(board[3], 16);
			pCebalEb->fwRev = Convert.ToUInt16(board[4], 16);
			pCebalEb->connected = 1;
			pCebalEb->started = 0;
			lock (openBoards)
			{
				foreach (OpenBoard openBoard in openBoards.Values)
				{
					if (openBoard.usbDid == pCebalEb->usbDid)
					{
						pCebalEb->started = 1;
					}
				}
			}
			int length = Math.Min(board[5].Length, 31);
			for (int i = 0; i < length; i++)
			{
				pCebalEb->name[i] = (sbyte)board[5][i];
			}
			pCebalEb->name[length] = 0;
		}
	}
}
