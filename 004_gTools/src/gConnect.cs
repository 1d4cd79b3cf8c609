/*
 * Declares managed forms of the Win32 STARTUPINFO, PROCESS_INFORMATION and SECURITY_ATTRIBUTES
 * structures for process creation through platform invoke. Structs marshal sequentially, so field
 * order must match the native layout, and the string fields marshal as wide-character pointers.
 */
using System;
using System.Runtime.InteropServices;
using Devart.Data.MySql;

namespace gTools
{
    #region structures

    [StructLayout(LayoutKind.Sequential)]
    public struct STARTUPINFO
    {
        /// <summary>
        /// Win32 expects cb to hold the structure's size, for example from Marshal.SizeOf.
        /// </summary>
        public uint cb;
        [MarshalAsAttribute(UnmanagedType.LPWStr)]
        public string lpReserved;
        [MarshalAsAttribute(UnmanagedType.LPWStr)]
        public string lpDesktop;
        [MarshalAsAttribute(UnmanagedType.LPWStr)]
        public string lpTitle;
        public uint dwX;
        public uint dwY;
        public uint dwXSize;
        public uint dwYSize;
        public uint dwXCountChars;
        public uint dwYCountChars;
        public uint dwFillAttribute;
        public uint dwFlags;
        [MarshalAsAttribute(UnmanagedType.I2)]
        public short wShowWindow;
        [MarshalAsAttribute(UnmanagedType.I2)]
        public short cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdError;
    } 

    public struct PROCESS_INFORMATION
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public uint dwProcessId;
        public uint dwThreadId;
    }

    public struct SECURITY_ATTRIBUTES
    {
        /// <summary>
        /// Likewise holds the structure's size; the bool field marshals as a 4-byte Win32 BOOL.
        /// </summary>
        public int length;
        public IntPtr lpSecurityDescriptor;
        public bool bInheritHandle;
    }
    #endregion
}
