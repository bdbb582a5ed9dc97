/*
 * Holds the state one sniffer needs (device identity, channel, thread flags, a native access
 * pointer and three callbacks) and can be copied from another instance.
 */
using System;
using Ossia.Osi.Cebal.Native;

namespace LansaFen
{
	public class SnifferData : CebalCommon
	{
		public uint deviceId;

		public int deviceNum;

		public sbyte channel;

		public ValueType threadExit;

		public ValueType threadRunning;

		public ValueType threadPause;

		public ValueType threadPaused;

		public unsafe PsnAccessCebal* pPsnAccessCebal;

		public int maxOtaPacketSize;

		public UserMsgDelegate snifferUserMsgCallback;

		public SnifferDataDelegate snifferDataCallback;

		public SnifferProblemDelegate snifferProblemCallback;

		/// <summary>
		/// This is a shallow copy. The pointer, the delegates and the boxed ValueType flags are
		/// shared by reference, so the copy and its source point at the same native object and flag
		/// boxes. The inherited message callback is not copied and stays null.
		/// </summary>
		public unsafe SnifferData(SnifferData snifferData)
		{
			deviceId = snifferData.deviceId;
			deviceNum = snifferData.deviceNum;
			channel = snifferData.channel;
			threadExit = snifferData.threadExit;
			threadRunning = snifferData.threadRunning;
			threadPause = snifferData.threadPause;
			threadPaused = snifferData.threadPaused;
			pPsnAccessCebal = snifferData.pPsnAccessCebal;
			maxOtaPacketSize = snifferData.maxOtaPacketSize;
			snifferUserMsgCallback = snifferData.snifferUserMsgCallback;
			snifferDataCallback = snifferData.snifferDataCallback;
			snifferProblemCallback = snifferData.snifferProblemCallback;
		}

		public SnifferData()
		{
		}
	}
}
