/*
 * Declares the kernel32 GetComputerNameEx entry point and integer constants for its name-format
 * argument.
 */
using System;
using System.Runtime.InteropServices;

namespace _tortaNor
{
    /// <summary>
    /// some examples of native windows functions accessed from C#
    /// </summary>
    public class WindowsFunctions
    {
        /// <summary>
        /// Values 0 through 7 select a name format; ComputerNameMax, 8, is one past the last.
        /// </summary>
        public const int ComputerNameNetBIOS = 0;
        public const int ComputerNameDnsHostname = 1;
        public const int ComputerNameDnsDomain = 2;
        public const int ComputerNameDnsFullyQualified = 3;
        public const int ComputerNamePhysicalNetBIOS = 4;
        public const int ComputerNamePhysicalDnsHostname = 5;
        public const int ComputerNamePhysicalDnsDomain = 6;
        public const int ComputerNamePhysicalDnsFullyQualified = 7;
        public const int ComputerNameMax = 8;


        /// <summary>
        /// The string is passed by reference so the function can write the name into it, and len
        /// carries the buffer size in and the written length out.
        /// </summary>
        [DllImport("kernel32")]
        public static extern bool GetComputerNameEx(
            int nComputerNameFormat,
            [MarshalAs(UnmanagedType.VBByRefStr)]ref String name,
            ref int len
            );
    }
}
