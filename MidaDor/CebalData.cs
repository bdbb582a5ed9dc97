/*
 * Defines a public error-dialog flag and two serializable value structs nested in one class, which
 * itself has no behavior beyond an empty constructor.
 */
using System;

namespace MidaDor {
  public class CebalData {
    private const string moduleName = "CebalData";

    public bool supressErrorDialogs;

    public CebalData() {
    }

    [Serializable]
    public struct Ble {
      public bool useInitAddr;
      public byte[] initAddr;
    }

    [Serializable]
    public struct Registers {
      public int length;
      public uint[] regs;
      public string fileName;
      public bool autoDetect15_4g;
    }
  }
}
