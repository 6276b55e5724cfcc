/*
 * Defines flag-marked share kinds, where Special sets only the sign bit.
 */
using System;

namespace Xsquare.Proxy
{
    [FlagsAttribute]
    public enum ShareType
    {
        Disk = 0x00,
        Printer = 0x01,
        Device = 0x02,
        /// <summary>
        /// Its value 3 equals Printer | Device combined.
        /// </summary>
        IPC = 0x03,
        Special = int.MinValue
    }
}
