/*
 * Reads the device's hardware identifier from the BSD sysctl key hw.machine; iOSHardware itself
 * holds nothing.
 */
using System;
using System.Runtime.InteropServices;
using Foundation;
using UIKit;

namespace ALVOVIA
{

    public class iOSHardware
    {
        public iOSHardware()
        {

        }
    }

    public static class DeviceHardware
    {
        public const string HardwareProperty = "hw.machine";

        [DllImport("/usr/lib/libSystem.dylib", EntryPoint = "sysctlbyname")]
        internal static extern int sysctlbyname([MarshalAs(UnmanagedType.LPStr)] string property,
                                                IntPtr output,
                                                IntPtr oldLen,
                                                IntPtr newp,
                                                uint newlen);

        public static string Version
        {
            get
            {
                // Uses a two-call pattern. The first call passes no output buffer, so sysctlbyname
                // only writes the needed byte count into pLen; the second call fills a buffer of
                // that size.
                var pLen = Marshal.AllocHGlobal(IntPtr.Size);
                sysctlbyname(HardwareProperty, IntPtr.Zero, pLen, IntPtr.Zero, 0);

                var length = Marshal.ReadInt32(pLen);

                var pStr = Marshal.AllocHGlobal(length);
                sysctlbyname(HardwareProperty, pStr, pLen, IntPtr.Zero, 0);

                var hardwareStr = Marshal.PtrToStringAnsi(pStr);

                // Both buffers are freed only after PtrToStringAnsi has copied the text, which
                // stops at the first NUL.
                Marshal.FreeHGlobal(pLen);
                Marshal.FreeHGlobal(pStr);

                return hardwareStr;
            }
        }
    }

}
