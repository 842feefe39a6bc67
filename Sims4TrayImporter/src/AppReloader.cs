/*
 * Relaunches the running executable with the current command-line arguments, each wrapped in
 * double quotes, and waits until the new process is idle for input. It then exits the current
 * application unless exitCurrent is false or a debugger is attached.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Sims4TrayImporter {
	internal static class AppReloader {
		public static void Restart(bool exitCurrent = true) {
			if (Assembly.GetEntryAssembly() == null) {
				throw new NotSupportedException("Restart Not Supported");
			}
			var sb = new StringBuilder();
			var args = Environment.GetCommandLineArgs();
			var argsLen = args.Length;
			sb.EnsureCapacity((argsLen - 1) * 16);
			// Index 0 is the executable path and is skipped. The last argument is appended
			// separately so no trailing space remains; for example, [exe, a b, c] becomes "a b"
			// "c".
			for (int i = 1; i < argsLen - 1; i++) {
				sb.Append('"').Append(args[i]).Append("\" ");
			}
			if (argsLen > 1) {
				sb.Append('"').Append(args[argsLen - 1]).Append('"');
			}
			ProcessStartInfo psi = Process.GetCurrentProcess().StartInfo;
			psi.FileName = Application.ExecutablePath;

			if (sb.Length > 0) {
				psi.Arguments = sb.ToString();
			}
			try {
				var proc = Process.Start(psi);
				Thread.Sleep(200);
				proc.WaitForInputIdle();
				Thread.Sleep(200);
				if (exitCurrent && !Debugger.IsAttached) {
					Application.Exit();
				}
			} catch (Win32Exception ex) {
				// Win32 error code 1223 is swallowed; any other start failure is rethrown.
				if (ex.NativeErrorCode != 1223) {
					throw ex;
				}
			}
		}
	}
}
