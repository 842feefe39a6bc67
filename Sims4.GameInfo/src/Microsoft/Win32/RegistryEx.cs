/*
 * Gives a LocalMachine root key that, on a 64-bit OS, always reads the 32-bit registry view.
 */
using System;
using System.Security;

namespace Microsoft.Win32
{
    internal static class RegistryEx
    {
        public static readonly RegistryKey LocalMachine;

        [SecuritySafeCritical]
        static RegistryEx()
        {
            // The else branch on a 64-bit OS runs only when the default key already uses
            // Registry32.
            if (Environment.Is64BitOperatingSystem && (Environment.Is64BitProcess ||
                Registry.LocalMachine.View != RegistryView.Registry32))
            {
                LocalMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            }
            else
            {
                LocalMachine = Registry.LocalMachine;
            }
        }
    }
}
