/*
 * Base class holding process-wide static state (a board-enumeration mutex, the last enumerated
 * board list and a reset delay) plus one per-instance message callback. The static constructor
 * sets these once, before first use, so every subclass shares the same mutex and list.
 */
using System.Threading;

namespace LansaFen
{
	public class CebalCommon
	{
		public delegate void UserMsgDelegate(CebalShared.MsgTypes msgType, string msg);

		public static Mutex m_createEbMutex;

		public static CebalShared.SharedEbInfo[] m_availEbInfo;

		public static int m_afterResetDelay;

		/// <summary>
		/// Each object keeps its own callback, so setting it on one instance does not affect any
		/// other.
		/// </summary>
		private UserMsgDelegate m_userMsgCallback;

		static CebalCommon()
		{
			m_afterResetDelay = 1000;
			m_createEbMutex = new Mutex();
			m_availEbInfo = null;
		}

		public CebalCommon()
		{
			m_userMsgCallback = null;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		public unsafe bool SetCommonMsgCallback(UserMsgDelegate func)
		{
			bool result = true;
			try
			{
				m_userMsgCallback = func;
			}
			catch (System.Exception ex)
			{
				if (m_userMsgCallback != null)
				{
					m_userMsgCallback(CebalShared.MsgTypes.Error, "Error During Set Common Msg Callback" + System.Environment.NewLine + ex.Message + System.Environment.NewLine);
					result = false;
				}
			}
			return result;
		}
	}

	[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal delegate void FlashProgressDelegate(int percentage);
}
