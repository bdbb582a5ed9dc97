/*
 * Reads a PSD capture file on a worker thread, block by block, and forwards each block's timestamp
 * and payload as a message to a WiresharkInterface. Process stores the caller's arguments in the
 * shared processData object and starts TaskThread. TaskThread shows a progress form, obeys pause
 * and exit requests made through threadCtrl, and ends with a summary or error message box. It then
 * passes its result to PsdFileParserCompleteCallback if one is set. Exit pauses the worker, waits
 * until it reports idle, then resumes it and requests an exit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GaldaRo;
using Logging = GaldaRo.Logging;

namespace MidaDor
{
  /// <summary>
  /// Each Process call reuses the same processData instance and replaces taskThread, so an instance
  /// drives one file transfer at a time.
  /// </summary>
  public class PsdFileParser : System.IDisposable 
  {
    private const string moduleName = "PsdFileParser";

    // Provides Access to  PSD File Parser Complete Function
    public delegate void PsdFileParserCompleteDelegate(bool result);
    /// <summary>
    /// Invoked on the worker thread at the end of TaskThread with the overall result, so a handler
    /// that touches WinForms controls must marshal to the UI thread.
    /// </summary>
    public PsdFileParserCompleteDelegate PsdFileParserCompleteCallback;

    // Objects    
    private Thread taskThread;
    private MsgBox msgBox = new MsgBox();
    private DataUtils dataUtils = new DataUtils();
    /// <summary>
    /// Process fills this object and passes it to the worker as its start argument.
    /// </summary>
    private ProcessData processData = new ProcessData();

    // Public Objects
    public ThreadControl threadCtrl = new ThreadControl();

    #region Dispose()
    /// <summary>
    /// Only the managed threadCtrl is released. With disposing false nothing happens, since the
    /// class holds no unmanaged resources.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (threadCtrl != null)
        {
          threadCtrl.Dispose();
        }
      }
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion

    #region PSD File Parser Functions
    private class ProcessData
    {
      public String fileName = String.Empty;
      public SendPsdFile.FileVersion fileVersion;
      public int payloadLength;
      public WiresharkInterface wsInterface;
    }

    /// <summary>
    /// Always returns true once the worker has started. Failures are reported later, through
    /// message boxes and the completion callback.
    /// </summary>
    public Boolean Process(SendPsdFile.FileVersion fileVersion,
                           String fileName,
                           int payloadLength,
                           WiresharkInterface wsInterface)
    {
      Boolean result = true;

      // A new thread is created on every call; the earlier thread reference is dropped.
      taskThread = new Thread(new ParameterizedThreadStart(TaskThread));

      processData.fileVersion = fileVersion;
      processData.fileName = fileName;
      processData.payloadLength = payloadLength;
      processData.wsInterface = wsInterface;

      // The name is set after Start, and the busy loop below spins until the thread has started
      // (it may already have ended), so Process does not return before the task is running.
      taskThread.Start(processData);
      taskThread.Name = moduleName;

      Thread.Sleep(0);
      do { } while ((taskThread.ThreadState & System.Threading.ThreadState.Unstarted) != 0);

      return result;

    } // End of Process()

    /*************/
    /* Task Main */
    /*************/

    private const int PacketInfoLength = 1; // 1 byte long
    /// <summary>
    /// Block layout: one info byte, a four-byte packet number, an eight-byte timestamp, then the
    /// payload area, whose size the caller supplies.
    /// </summary>
    private const int PacketNumberLength = 4; // 4 bytes long
    private const int TimestampLength = 8; // 8 bytes long
    /// <summary>
    /// The older layout stores the payload length in one byte, read with Unload8Bits; newer files
    /// use a 16-bit field, read with Unload16Bits.
    /// </summary>
    const int PacketLength_v0 = 1; // 1 byte long
    const int PacketLength_v1 = 2; // 2 bytes long
    const int FcsLength = 2; // 2 bytes long


    [STAThread]
    private void TaskThread(Object threadData)
    {
      Boolean result = true;

      // Open Notify User To Show Progress and Allow User To Abort
      NotifyUser notifyUser = new NotifyUser(MidaDor.programName);
      String strNotifyUser;

      /***************/
      /* Main Thread */
      /***************/
      strNotifyUser = "Sending PSD Data" + Environment.NewLine +
                       "Please Wait..." + Environment.NewLine;
      // Shown before the try blocks, so every exit path, including both catch handlers, can hide
      // it.
      notifyUser.ShowForm(strNotifyUser);

      try
      {
        Boolean abort = false;

        threadCtrl.Init();
        // Set once the thread is running, after the control state has been reset by Init.
        threadCtrl.runningThread = true;
        SharedObjects.log.Write(Logging.MsgType.Debug, moduleName, "Starting Thread");

        /* Extract Thread Data */
        ProcessData taskData = (ProcessData)threadData;

        int messageNum = 0;

        // Both counters only appear in the end-of-file summaries.
        int nNoMessagesZeroLength = 0;
        int nNoMessagesWithPayloadExceeding255 = 0;

        /* Start Reading The File */
        Stream readStream = null;
        BinaryReader readFileReader = null;
        Boolean abortSend = false;
        int blockLength;

        // Block Length Will Depend On The Version Of The PSD File
        // This Is Because The Data Block Length Was Changed From 8 bits to 16 bits
        blockLength = PacketInfoLength + PacketNumberLength + TimestampLength + taskData.payloadLength;

        // Newer files carry two FCS bytes after the payload. For example, payloadLength 27 gives
        // 1+4+8+27 = 40 bytes per block for older files and 42 for newer ones.
        if (taskData.fileVersion != SendPsdFile.FileVersion.LowerThanVer_2_17_0)
        {
          blockLength += FcsLength;
        }
        try
        {
          // Only read, and shared, so a read-only file or one open elsewhere can be sent.
          readStream = File.Open(taskData.fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
          readFileReader = new BinaryReader(readStream);

          Byte[] dataIn = new Byte[blockLength];

          // ReadBytes returns a shorter array at end of file, which ends the loop, and dataIn
          // keeps that array. The summary then tests its length: 0 means the file ended exactly on
          // a block boundary, while any other short length means a partial block was left over.
          while ((dataIn = readFileReader.ReadBytes(blockLength)).Length == blockLength) // Check For End Of File
          {
            // Checked before each block is parsed, so a stop request takes effect before the next
            // send.
            if ((abort == true) || (threadCtrl.exitThread == true) || (SharedObjects.programExit == true))
            {
              break;
            }

            // The thread sets idleThread and blocks on eventPause until it is resumed. After
            // waking it rechecks exitThread, so an exit requested during the pause ends the loop
            // without sending this block.
            if (threadCtrl.pauseThread == true)
            {
              /* Enter The Idle State */
              threadCtrl.idleThread = true;
              SharedObjects.log.Write(Logging.MsgType.Debug, moduleName, "Pausing Thread");
              threadCtrl.eventPause.WaitOne(Timeout.Infinite);
              threadCtrl.idleThread = false;

              if (threadCtrl.exitThread == true)
              {
                break;
              }
            }

            // Counts every complete block read, including blocks that are later skipped and not
            // sent.
            messageNum ++;

            // PACKET INFO BYTE ETC
            int byteIndex = 0;
            Boolean missedDataBytes = false;
            // Each Unload call advances byteIndex past the bytes it consumes. If missedDataBytes
            // is set, the loop stops at once.
            Byte packetInfo = dataUtils.Unload8Bits(dataIn, ref byteIndex, ref missedDataBytes); /* Unload PSD Version Information */
            if (missedDataBytes == true)
            {
              break;
            }

            // The packet number is skipped and is not forwarded; the timestamp then starts at
            // offset 5.
            byteIndex += PacketNumberLength; /* Bypass Packet Number */

            UInt64 TimestampData = dataUtils.Unload64Bits(dataIn, ref byteIndex, ref missedDataBytes, false); /* Unload Timestamp */
            if (missedDataBytes == true)
            {
              break;
            }

            int payloadLength = 0;
            int versionDependentLength = 0;

            // After the timestamp, byteIndex is 13. Older files keep a one-byte length there;
            // newer ones keep a two-byte length at offsets 13 and 14.
            if (taskData.fileVersion == SendPsdFile.FileVersion.LowerThanVer_2_17_0)
            {
              payloadLength = dataUtils.Unload8Bits(dataIn, ref byteIndex, ref missedDataBytes);
              if (missedDataBytes == true)
              {
                break;
              }

              versionDependentLength = PacketLength_v0;
            }
            else
            {
              payloadLength = dataUtils.Unload16Bits(dataIn, ref byteIndex, ref missedDataBytes, false);
              if (missedDataBytes == true)
              {
                break;
              }

              // The payload itself starts with the frame's length byte
              versionDependentLength = PacketLength_v0;
            }

            // A length of 257 gives 256, which is over the limit, so the block is counted and
            // skipped. A length of 256 gives 255 and is still sent. A skipped block goes straight
            // to the next read.
            if ((payloadLength - 1) > 255) /* Payload Length Is Payload Length Byte Plus Timestamp Length */
            {
              nNoMessagesWithPayloadExceeding255++;
              continue;
            }

            /* Make A Message */
            int index = 0;
            // Message layout: eight timestamp bytes, the length byte for older files only, then
            // payloadLength bytes copied from the block.
            List<Byte> outMsg = new List<Byte>();

            dataUtils.Load64Bits(ref outMsg, ref index, TimestampData, ref missedDataBytes, false);
            if (missedDataBytes == true)
            {
              break;
            }

            if (taskData.fileVersion == SendPsdFile.FileVersion.LowerThanVer_2_17_0)
            {
              // The cast cannot truncate here, because older files read the length from a single
              // byte.
              dataUtils.Load8Bits(ref outMsg, ref index, (Byte)payloadLength, ref missedDataBytes);
              if (missedDataBytes == true)
              {
                break;
              }
            }

            // Copies payloadLength bytes starting at byteIndex. Bytes after them in dataIn, such
            // as the FCS, are dropped because each loop pass reads a fresh block.
            dataUtils.UnloadDataBytes(dataIn, payloadLength, ref byteIndex, ref outMsg, ref missedDataBytes); // Bypass Fcs, Plus Byte Index For Next Message
            if (missedDataBytes == true)
            {
              break;
            }

            // The message always holds 8 timestamp bytes and then a length byte (copied for older
            // files, the payload's first byte for newer ones), so a count at or below that limit
            // means an empty payload.
            if (outMsg.Count <= TimestampLength + versionDependentLength)
            {
              // Counted only; nothing is sent for this block.
              nNoMessagesZeroLength++;
              /* Zero Length or Payload Length Messages : Do Nothing - Message Not Required */
            }
            else
            {
              WiresharkInterface.SendResult sendResult = WiresharkInterface.SendResult.Success;
              // If the send fails, an error is shown and abortSend is set, so no summary appears.
              // The false result reaches the completion callback.
              result = taskData.wsInterface.Send(outMsg.Count, outMsg.ToArray(), ref sendResult);
              if (result == false)
              {
                String message = "Error Sending Data To Wireshark" + Environment.NewLine;
                msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
                abortSend = true;
                break;
              }

              // Yields between sends so other threads can run during long files.
              Thread.Sleep(0);
            }
          }

          // The nested checks mean a summary is shown only when the loop was not stopped by an
          // exit request, program shutdown or failed send. Otherwise the thread finishes silently
          // with its current result.
          if (abort == false)
          {
            if (threadCtrl.exitThread == false)
            {
              if (SharedObjects.programExit == false)
              {
                if (abortSend == false)
                {
                  // The pipe is checked before the end-of-file test, so a closed pipe is reported
                  // even if the whole file was read.
                  if ((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Pipe)
                  && (SharedAppObjs.pipe.GetPipeConnected() == false))
                  {
                    notifyUser.HideForm();
                    String message = "Pipe To Wireshark Is No Longer Open" + Environment.NewLine +
                                    "Some PSD File Data May Have Been Sent Successfully To Wireshark" + Environment.NewLine + Environment.NewLine +
                                    "Messages Sent #" + messageNum.ToString() + Environment.NewLine +
                                    "Filename: " + taskData.fileName.ToString() + Environment.NewLine +
                                    "Block Size = " + blockLength.ToString() + Environment.NewLine +
                                    "Payload Size = " + taskData.payloadLength.ToString() + Environment.NewLine;
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
                    result = false;
                  }
                  else if ((result == true)
                  && (dataIn.Length == 0))  /* End Of File */
                  {
                    /* If Reached End of File Then Report Success */
                    if ((SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.Pipe)
                    | (SharedAppObjs.dataOutType == SharedAppObjs.DataOutType.File))
                    {
                      // Wait Until All Queued Messages Are Sent
                      while (true)
                      {
                        // For pipe and file output, the thread polls every 100 ms until the
                        // libpcap queue is empty, so success is reported only after queued
                        // messages have been sent.
                        if (SharedAppObjs.libpcap.GetQueueLength() == 0)
                        {
                          break;
                        }
                        Thread.Sleep(100);
                      }
                    }

                    notifyUser.HideForm();
                    String message = "PSD File Sent Successfully" + Environment.NewLine + Environment.NewLine +
                                     "Total Messages = " + messageNum.ToString() + Environment.NewLine +
                                     "Zero Length Messages Not Sent = " + nNoMessagesZeroLength.ToString() + Environment.NewLine +
                                     "Payload Length Exceeding 255 Messages Not Sent = " + nNoMessagesWithPayloadExceeding255.ToString() + Environment.NewLine +
                                     "Filename: " + taskData.fileName.ToString() + Environment.NewLine +
                                     "Block Size = " + blockLength.ToString() + Environment.NewLine +
                                     "Payload Size = " + taskData.payloadLength.ToString() + Environment.NewLine;
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Info, message, moduleName);
                  }
                  else
                  {
                    /* If There Is A Block Length Mismatch - Assume A Problem To Be Displayed  */
                    notifyUser.HideForm();
                    // Reached when dataIn ended with a partial block, or when an earlier step set
                    // result false. Both are reported as a warning and the result is set to false.
                    String message = "PSD File Data Sent" + Environment.NewLine + Environment.NewLine +
                                     "There Is An Incomplete Block Of Data Remaining" + Environment.NewLine +
                                     "The Payload Data Length Provided May Be Incorrect" + Environment.NewLine + Environment.NewLine +
                                     "Total Messages = " + messageNum.ToString() + Environment.NewLine +
                                     "Zero Length Messages Not Sent = " + nNoMessagesZeroLength.ToString() + Environment.NewLine +
                                     "Payload Length Exceeding 255 Messages Not Sent = " + nNoMessagesWithPayloadExceeding255.ToString() + Environment.NewLine +
                                     "Filename: " + taskData.fileName.ToString() + Environment.NewLine +
                                     "Block Size = " + blockLength.ToString() + Environment.NewLine +
                                     "Payload Size = " + taskData.payloadLength.ToString() + Environment.NewLine;
                    msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Warning, message, moduleName);
                    result = false;
                  }
                }
              } // if (SharedObjects.programExit)
            } // if (exitThread)
          } // if (abort == false)
        }
        catch (Exception e)
        {
          // Catches open, read and parse errors. messageNum shows how many blocks had been read
          // when the error occurred.
          notifyUser.HideForm();
          String message = "PSD File Processing Error" + Environment.NewLine + Environment.NewLine +
                           e.Message + Environment.NewLine + "Stopped At Data Block #" + messageNum.ToString() + Environment.NewLine +
                           "Filename: " + taskData.fileName.ToString() + Environment.NewLine +
                           "Block Size = " + blockLength.ToString() + Environment.NewLine +
                           "Payload Size = " + taskData.payloadLength.ToString() + Environment.NewLine;
          msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
          result = false;
        }

        // Runs whether or not the inner try threw, because that catch does not rethrow. Closing
        // the BinaryReader also closes readStream.
        if (readFileReader != null)
        {
          readFileReader.Close();
        }
      }
      catch (Exception e)
      {
        // Outer failures are shown but leave result unchanged, so the callback may still receive
        // true.
        String message = "Task Thread Problem" + Environment.NewLine + "Thread Name = " + taskThread.Name + Environment.NewLine +
                         e.Message + Environment.NewLine;
        msgBox.UserMsgBox(SharedObjects.mainWin, MsgBox.MsgTypes.Error, message, moduleName);
      }

      // Hides the form again on every path, including paths where it was already hidden before a
      // message box.
      notifyUser.HideForm();

      if (PsdFileParserCompleteCallback != null)
      {
        PsdFileParserCompleteCallback(result);
      }

      /* Exiting This Thread */
      SharedObjects.log.Write(Logging.MsgType.Debug, moduleName, "Exiting Thread");
      // Runs after the callback, so threadCtrl reports the thread as finished only after the
      // callback has returned.
      threadCtrl.Exit();

    } // private void TaskThread((Object threadData)
    #endregion

    /// <summary>
    /// Called from another thread, Exit blocks its caller until the worker reports paused and idle.
    /// The pause takes effect only at the worker's next block check.
    /// </summary>
    public void Exit()
    {
      threadCtrl.ControlThread(ThreadControl.ThreadCtrl.Pause);

      do
      {
        Thread.Sleep(100);
      } while (!threadCtrl.CheckForThreadIdle(ThreadControl.CheckIdleModes.Paused));

      // Resume releases the worker's wait on eventPause, and the exit request that follows is
      // meant to end its loop.
      threadCtrl.ControlThread(ThreadControl.ThreadCtrl.Resume);
      threadCtrl.ControlThread(ThreadControl.ThreadCtrl.Exit);
    }
  }
}
