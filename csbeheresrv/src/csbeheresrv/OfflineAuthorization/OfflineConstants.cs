/*
 * Two door pin numbers and a clock epoch of 1 January 2000.
 */
using System;

namespace csbeheresrv.OfflineAuthorization
{
    class OfflineConstants
    {
        public const int Door0Pin = 2;
        public const int Door1Pin = 3;
        public static readonly DateTime ClockEpoch = new DateTime(2000, 01, 01);
    }
}
