using System;
using JalnoTro;

namespace Csbehere.Utils.ChipReaders
{
    /// <summary>
    /// Call StartReading only after HardwareReady has returned true; msg explains a failure.
    /// </summary>
    interface IChipReader
    {
        /// <summary>
        /// Hardware exists
        /// </summary>
        bool HardwareReady(out string msg);

        void StartReading();

        /// <summary>
        /// Raised with the chip technology and the raw id bytes.
        /// </summary>
        event Func<KeyTechId, byte[], bool> ChipRead;

        /// <summary>
        /// Driver (COM) was lost or restored
        /// </summary>
        event Action<string> ErrorOccured;
    }
}
