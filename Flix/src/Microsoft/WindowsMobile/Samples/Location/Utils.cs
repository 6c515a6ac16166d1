using System;

namespace Microsoft.WindowsMobile.Samples.Location
{
	/// <summary>
	/// Utility functions for unsafe operations
	/// </summary>
	public class Utils
	{
		/// <summary>
		/// Allocate a block of unmanaged memory, with fill
		/// </summary>
		/// <param name="byteCount">Number of bytes to allocate</param>
		/// <returns>Pointer to the allocated memory</returns>
		public static IntPtr LocalAlloc (int byteCount)
		{
			// The block is zero-filled. The caller owns it and must release it with LocalFree.
			IntPtr p = Win32.LocalAlloc (Win32.LMEM_ZEROINIT, byteCount);

			// A null pointer from LocalAlloc means the allocation failed, so it is raised as
			// OutOfMemoryException.
			if (p == IntPtr.Zero)
			{
				throw new OutOfMemoryException ();
			}

			return p;
		}

		/// <summary>
		/// Free a block of unmanaged memory
		/// </summary>
		/// <param name="hMem">Pointer to memory to free</param>
		public static void LocalFree (IntPtr hMem)
		{
			IntPtr hResult = Win32.LocalFree (hMem);

			// LocalFree returns null on success and the handle back on failure, so a non-null
			// result throws.
			if (hResult != IntPtr.Zero)
			{
				throw new ArgumentException ();
			}
		}
	}
}
