using System;
using System.Runtime.InteropServices;
using System.Threading;
using Ossia.Osi.Cebal.Native;

#pragma warning disable 436

namespace LansaFen
{
  /// <summary>
  /// Start, pause and exit of the sniffer, and its capture thread.
  /// </summary>
  public partial class CebalSniffer
  {
    /// <summary>
    /// Timestamp and length byte ahead of the frame in a raw packet.
    /// </summary>
    private const int RAW_HEADER_SIZE = 9;

    /// <summary>
    /// How long one read waits for a packet before the thread checks its flags again.
    /// </summary>
    private const int READ_TIMEOUT_MS = 10;

    /// <summary>
    /// Opens board cfg.deviceNum with the sniffer settings and starts the capture thread. Returns
    /// false, after a message, if the board does not open.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool Start(CebalShared.SnifferCfg cfg)
    {
      bool result = true;
      try
      {
        m_deviceNum = cfg.deviceNum;
        m_deviceId = cfg.usbDid;
        m_maxOtaPacketSize = cfg.maxOtaPacketSize;
        m_channelNum = cfg.channelNum;
        m_profile = (byte)cfg.radioType;
        m_managedExit = false;
        fixed (uint* pRegValue = cfg.registers.regValue)
        fixed (byte* pInitAddr = cfg.ble.initAddr)
        {
          // The initiator address goes to the board only when it is to be used.
          m_pPsnAccessCebal = CebalNative.SnifferOpen(m_deviceNum, m_profile, m_channelNum, pRegValue, cfg.registers.length, cfg.ble.useInitAddr ? pInitAddr : null, cfg.ble.initAddrLength);
        }
        if (m_pPsnAccessCebal == null)
        {
          throw new Exception("Sniffer Device " + m_deviceNum + " Did Not Open");
        }
        m_pCebalEb = m_pPsnAccessCebal->pCebalEb;
        m_snifferData = new SnifferData();
        m_snifferData.deviceId = m_deviceId;
        m_snifferData.deviceNum = m_deviceNum;
        m_snifferData.channel = m_channelNum;
        m_snifferData.threadExit = false;
        m_snifferData.threadRunning = true;
        m_snifferData.threadPause = false;
        m_snifferData.threadPaused = false;
        m_snifferData.pPsnAccessCebal = m_pPsnAccessCebal;
        m_snifferData.maxOtaPacketSize = m_maxOtaPacketSize;
        m_snifferData.snifferUserMsgCallback = m_snifferUserMsgCallback;
        m_snifferData.snifferDataCallback = m_snifferDataCallback;
        m_snifferData.snifferProblemCallback = m_snifferProblemCallback;
        m_snifferThread = new Thread(new ParameterizedThreadStart(SnifferThread));
        m_snifferThread.Name = "CebalSnifferThread";
        m_snifferThread.IsBackground = true;
        // The thread gets m_snifferData itself, not a copy: a copy would keep the old boxed flags
        // when the wrapper sets new ones.
        m_snifferThread.Start(m_snifferData);
      }
      catch (Exception ex)
      {
        if (m_snifferUserMsgCallback != null)
        {
          m_snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Start Of The Sniffer Device Interface" + Environment.NewLine + ex.Message + Environment.NewLine);
        }
        result = false;
      }
      return result;
    }

    /// <summary>
    /// Asks the capture thread to pause. CheckForPaused turns true once it has.
    /// </summary>
    public unsafe void Pause()
    {
      try
      {
        if (m_pPsnAccessCebal != null)
        {
          m_snifferData.threadPause = true;
        }
      }
      catch (Exception ex)
      {
        if (m_snifferUserMsgCallback != null)
        {
          m_snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Pause Of The Sniffer Device Interface" + Environment.NewLine + ex.Message + Environment.NewLine);
        }
      }
    }

    /// <summary>
    /// Stops the capture thread, waits for it and closes the board. On the capture thread itself
    /// (the problem callback ends in MidaDor's StopDevice) it does not wait for its own thread. A
    /// second call finds nothing left to do.
    /// </summary>
    public unsafe void Exit()
    {
      try
      {
        m_managedExit = true;
        Thread snifferThread = m_snifferThread;
        if (snifferThread != null)
        {
          m_snifferData.threadExit = true;
          if (snifferThread != Thread.CurrentThread)
          {
            snifferThread.Join();
          }
          m_snifferThread = null;
        }
        // The capture thread and the owner may both get here; only one of them closes the board.
        PsnAccessCebal* pPsnAccessCebal;
        lock (this)
        {
          pPsnAccessCebal = m_pPsnAccessCebal;
          m_pPsnAccessCebal = null;
          m_pCebalEb = null;
        }
        if (pPsnAccessCebal != null)
        {
          CebalNative.SnifferClose(pPsnAccessCebal);
        }
      }
      catch (Exception ex)
      {
        if (m_snifferUserMsgCallback != null)
        {
          m_snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error During Exit Of The Sniffer Device Interface" + Environment.NewLine + ex.Message + Environment.NewLine);
        }
      }
    }

    /// <summary>
    /// Called by Dispose: stops the sniffer unless Exit already has.
    /// </summary>
    private unsafe void Cleanup()
    {
      if (!m_managedExit)
      {
        Exit();
      }
    }

    /// <summary>
    /// Capture thread. Until threadExit is set it either parks while threadPause is set (with
    /// threadPaused true) or reads the next packet from the board and hands it to the data
    /// callback in the raw layout. A failed read calls the problem callback and ends the thread;
    /// that callback may close the board, so nothing native is touched after it.
    /// </summary>
    private unsafe void SnifferThread(object threadData)
    {
      SnifferData snifferData = (SnifferData)threadData;
      byte[] buffer = new byte[RAW_HEADER_SIZE + snifferData.maxOtaPacketSize];
      try
      {
        while (!(bool)snifferData.threadExit)
        {
          if ((bool)snifferData.threadPause)
          {
            snifferData.threadPaused = true;
            Thread.Sleep(READ_TIMEOUT_MS);
            continue;
          }
          int length = CebalNative.SnifferRead(snifferData.pPsnAccessCebal, buffer, READ_TIMEOUT_MS);
          if (length < 0)
          {
            if (snifferData.snifferProblemCallback != null)
            {
              snifferData.snifferProblemCallback(CebalShared.ThreadInfo.SnifferThreadAbort);
            }
            break;
          }
          if ((length > 0) && (snifferData.snifferDataCallback != null))
          {
            byte[] packetBuffer = new byte[length];
            Array.Copy(buffer, packetBuffer, length);
            snifferData.snifferDataCallback(packetBuffer);
          }
        }
      }
      catch (Exception ex)
      {
        if (snifferData.snifferUserMsgCallback != null)
        {
          snifferData.snifferUserMsgCallback(CebalShared.MsgTypes.Error, "Error In The Sniffer Thread" + Environment.NewLine + ex.Message + Environment.NewLine);
        }
      }
      // A finished thread counts as paused.
      snifferData.threadRunning = false;
      snifferData.threadPaused = true;
    }
  }
}
