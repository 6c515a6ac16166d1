/*
 * Binds coredll.dll's local heap allocate and free calls, which Utils wraps to get zero-filled
 * unmanaged memory and release it.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.WindowsMobile.Samples.Location
{
	public class Win32 
	{
		public const int LMEM_ZEROINIT = 0x0040;

		/// <summary>
		/// Imported by export ordinal rather than name; a zero return means the allocation failed.
		/// </summary>
		[ DllImport("coredll.dll", EntryPoint = "#33", SetLastError = true)]
		public static extern IntPtr LocalAlloc(int flags, int byteCount);
		[ DllImport ("coredll.dll", EntryPoint = "#36", SetLastError = true)]
		public static extern IntPtr LocalFree(IntPtr hMem);
	}
}
