/*
 * Holds the callbacks a flash operation reports through: a message callback, a percentage callback
 * and a status callback taking a FlashStatus value. Each setter stores the delegate and replaces
 * any earlier one, and a null argument clears it. FlashProgress forwards a percentage to the
 * stored percentage callback and does nothing if none is set. Dispose follows the standard
 * disposable pattern.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 436

namespace LansaFen
{
	public class CebalFlash : CebalCommon, IDisposable
	{
		public delegate void FlashPercentageDelegate(int percentage);

		public delegate void FlashStatusDelegate(CebalShared.FlashStatus status);

		private static string m_moduleName = "CebalFlash";

		/// <summary>
		/// This is separate from the inherited m_userMsgCallback, and setting one does not set the
		/// other.
		/// </summary>
		private UserMsgDelegate m_flashUserMsgCallback;

		private FlashPercentageDelegate m_flashPercentageCallback;

		private FlashStatusDelegate m_flashStatusCallback;

		public CebalFlash()
		{
			m_flashPercentageCallback = null;
			m_flashStatusCallback = null;
			m_flashUserMsgCallback = null;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetMsgCallback(UserMsgDelegate func)
		{
			bool result = true;
			try
			{
				m_flashUserMsgCallback = func;
			}
			catch (System.Exception ex)
			{
				if (m_flashUserMsgCallback != null)
				{
					m_flashUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Set Flash Msg Callback" + System.Environment.NewLine + ex.Message + System.Environment.NewLine);
					result = false;
				}
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetPercentageCallback(FlashPercentageDelegate func)
		{
			bool result = true;
			try
			{
				m_flashPercentageCallback = func;
			}
			catch (System.Exception ex)
			{
				// An error while setting any of the three callbacks is reported through the flash
				// message callback, not through the callback being set.
				if (m_flashUserMsgCallback != null)
				{
					m_flashUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Set Flash Percentage Callback" + System.Environment.NewLine + ex.Message + System.Environment.NewLine);
					result = false;
				}
			}
			return result;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool SetStatusCallback(FlashStatusDelegate func)
		{
			bool result = true;
			try
			{
				m_flashStatusCallback = func;
			}
			catch (System.Exception ex)
			{
				if (m_flashUserMsgCallback != null)
				{
					m_flashUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Set Flash Status Callback" + System.Environment.NewLine + ex.Message + System.Environment.NewLine);
					result = false;
				}
			}
			return result;
		}

		private unsafe void FlashProgress(int percentage)
		{
			// With this check, a progress report that arrives before SetPercentageCallback, or
			// after it was given null, is dropped without notice.
			if (m_flashPercentageCallback != null)
			{
				m_flashPercentageCallback(percentage);
			}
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
			// Dispose(true) runs Cleanup, and a subclass that overrides Dispose(bool) receives
			// this call too.
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
