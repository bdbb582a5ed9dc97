/*
 * Sniffer wrapper that holds one board's settings, two native handles, a worker thread, a
 * SnifferData state object and three callbacks. The setters only store delegates in fields, and
 * their errors go to the sniffer's own message callback, not the one set through CebalCommon.
 * CheckForPaused reads the paused flag from m_snifferData only when the access handle is set.
 * Dispose(true) runs Cleanup.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Ossia.Osi.Cebal.Native;

#pragma warning disable 436

namespace LansaFen
{
  public partial class CebalSniffer : CebalCommon, IDisposable
  {
    private static string m_moduleName = "CebalSniffer";

    private uint m_deviceId;

    private int m_deviceNum;

    private int m_maxOtaPacketSize;

    /// <summary>
    /// A signed byte, so the channel number is limited to -128 through 127.
    /// </summary>
    private sbyte m_channelNum;

    private bool m_managedExit;

    private byte m_profile;

    /// <summary>
    /// Stays null until a native handle is stored. CheckForPaused treats null as "no sniffer
    /// session" and skips reading the thread flags.
    /// </summary>
    private unsafe PsnAccessCebal* m_pPsnAccessCebal;

    private unsafe CebalEb* m_pCebalEb;

    private Thread m_snifferThread;

    /// <summary>
    /// Its threadPaused field is boxed, so CheckForPaused must cast it back to bool.
    /// </summary>
    private SnifferData m_snifferData;

    private UserMsgDelegate m_snifferUserMsgCallback;

    private SnifferDataDelegate m_snifferDataCallback;

    private SnifferProblemDelegate m_snifferProblemCallback;

    /// <summary>
    /// Starts with no native handles. Methods that reach native state must check the pointers for
    /// null first.
    /// </summary>
    public unsafe CebalSniffer()
    {
      m_deviceNum = 0;
      m_channelNum = 0;
      m_maxOtaPacketSize = 0;
      m_profile = 0;
      m_managedExit = false;
      m_pPsnAccessCebal = null;
      m_pCebalEb = null;
      m_snifferUserMsgCallback = null;
      m_snifferDataCallback = null;
      m_snifferProblemCallback = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool CheckForPaused()
    {
      // Starting at true means a sniffer with no access handle reports paused. For example, a
      // fresh instance returns true without touching m_snifferData.
      bool result = true;
      try
      {
        if (m_pPsnAccessCebal != null)
        {
          // The unboxing cast throws if threadPaused is null or does not hold a bool. The catch
          // below handles that and returns false.
          result = (bool)m_snifferData.threadPaused;
        }
      }
      catch (Exception ex)
      {
        // Errors go to the sniffer message callback, so set it through SetMsgCallback first to see
        // them.
        if (m_snifferUserMsgCallback != null)
        {
          m_snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Paused Check Of The Sniffer Device Interface" + Environment.NewLine + ex.Message + Environment.NewLine);
        }
        // Unlike the setters, this sets false even when no message callback is set.
        result = false;
      }
      return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool SetMsgCallback(UserMsgDelegate func)
    {
      bool result = true;
      try
      {
        m_snifferUserMsgCallback = func;
      }
      catch (System.Exception ex)
      {
        if (m_snifferUserMsgCallback != null)
        {
          m_snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Set Sniffer Msg Callback" + System.Environment.NewLine + ex.Message + System.Environment.NewLine);
          result = false;
        }
      }
      return result;
    }

    /// <summary>
    /// Replaces any earlier data callback. Its bool result goes back to the sniffer path as a
    /// single byte.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool SetDataCallback(SnifferDataDelegate func)
    {
      bool result = true;
      try
      {
        m_snifferDataCallback = func;
      }
      catch (System.Exception ex)
      {
        if (m_snifferUserMsgCallback != null)
        {
          m_snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Set Sniffer Data Callback" + System.Environment.NewLine + ex.Message + System.Environment.NewLine);
          result = false;
        }
      }
      return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool SetProblemCallback(SnifferProblemDelegate func)
    {
      // Passing null clears the problem callback, and true is still returned.
      bool result = true;
      try
      {
        m_snifferProblemCallback = func;
      }
      catch (System.Exception ex)
      {
        if (m_snifferUserMsgCallback != null)
        {
          m_snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Set Sniffer Problem Callback" + System.Environment.NewLine + ex.Message + System.Environment.NewLine);
          result = false;
        }
      }
      return result;
    }

    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        // Cleanup runs only on the explicit dispose path, where disposing is true.
        Cleanup();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      // Cleanup has already run, so the runtime need not finalize this object.
      GC.SuppressFinalize(this);
    }
  }
}
