/*
 * Declares the Netapi32 calls that list a computer's shares at level 0, where each returned entry
 * is a SHARE_INFO_0 holding only the share name, and the call that frees the buffer that listing
 * allocates.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace LUD
{
	//Share names of a computer (Netapi32.dll)
	class Win32
	{
		[DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
		public static extern int NetShareEnum(StringBuilder serverName, int level, ref IntPtr bufPtr, uint prefMaxLen, ref int entriesRead, ref int totalEntries, ref int resumeHandle);

		[DllImport("Netapi32.dll")]
		public static extern int NetApiBufferFree(IntPtr buffer);
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	public struct SHARE_INFO_0
	{
		[MarshalAs(UnmanagedType.LPWStr)]
		public string shi0_netname;
	}
}
