/*
 * Contract for a chip reader: a readiness check, a start call, and events for chips read and
 * errors.
 */
using System;

using JalnoTro;

namespace Csbehere.Utils.ChipReaders {
  interface IChipReader {
    bool HardwareReady(out string msg);
    void StartReading();

    event Func<KeyTechId, byte[], bool> ChipRead;
    event Action<string> ErrorOccured;

  }
}
