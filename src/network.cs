/*
 * Finds computers on the network, connects to them with credentials and lists their shared
 * folders. getNetworkComputers walks the WinNT provider's domains and workgroups and collects
 * computer names in a static list that persists across calls. getFirstFolderUnc enumerates shares
 * through Win32.NetShareEnum. When that fails it can show a login dialog and then retry once.
 * authUNC runs "net use" with arguments built by quoteArg.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LUD
{
	public sealed class network
	{
		//Find all computers
		public static List<string> networkComputers = new List<string>();
		public static List<string> getNetworkComputers()
		{
			try
			{
				using (DirectoryEntry root = new DirectoryEntry("WinNT:"))
				{
					foreach (DirectoryEntry domain in root.Children)
					{
						using (domain)
						{
							foreach (DirectoryEntry computer in domain.Children)
							{
								using (computer)
								{
									// Children named Schema, or of any class other than Computer, are skipped.
									if (computer.Name != "Schema" && computer.SchemaClassName == "Computer")
									{
										//Doublons ?
										if (!networkComputers.Contains(computer.Name)){
											networkComputers.Add(computer.Name);
										}
									}
								}
							}
						}
					}
					root.Close();
				}
			}
			catch (Exception ex)
			{
				// Errors are reported rather than thrown, so callers get whatever was collected
				// before the failure.
				other.exception(ex.Message, "network -> public static List<String> getNetworkComputers()");
			}
			return networkComputers;
		}

		//Connect to UNC name
		public static void authUNC(string networkName, string userName, string password)
		{
			// Blank credentials are rejected before any process starts.
			if (userName == "" || password == "") { throw new Exception("Field empty"); }

			//Shell
			using (Process cmd = new Process())
			{
				cmd.StartInfo.CreateNoWindow = true;
				cmd.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
				cmd.StartInfo.UseShellExecute = false;
				cmd.StartInfo.RedirectStandardError = true;
				cmd.StartInfo.RedirectStandardOutput = true;
				cmd.StartInfo.FileName = "net";
				//Args
				cmd.StartInfo.Arguments = string.Format(@"use {0} /user:{1} {2}", quoteArg(@"\\" + networkName), quoteArg(userName), quoteArg(password));
				// Waits for "net" to exit. A nonzero exit code throws with its stderr text as the
				// message.
				cmd.Start(); cmd.WaitForExit();

				string output = cmd.StandardError.ReadToEnd();

				if (cmd.ExitCode != 0)
				{
					throw new Exception(output);
				}
			}
		}

		//Quote a command line argument
		private static string quoteArg(string value)
		{
			// Each quote is escaped and the backslashes before it are doubled. Backslashes at the
			// end are doubled too, because a closing quote follows them. Example: pa"ss becomes
			// "pa\"ss" and dir\ becomes "dir\\".
			string escaped = Regex.Replace(value ?? "", @"(\\*)""", "$1$1\\\"");
			escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
			return "\"" + escaped + "\"";
		}

		//Get smb folders
		public static List<string> getFirstFolderUnc(string networkName, bool login)
		{
			List<string> folders = new List<string>();

			int read = 0;
			int total = 0;
			int resume = 0;
			int structSize = Marshal.SizeOf(typeof(SHARE_INFO_0));

			IntPtr buffer = IntPtr.Zero;
			StringBuilder serverName = new StringBuilder(networkName);

			//Enum
			int nret = Win32.NetShareEnum(serverName, 0, ref buffer, uint.MaxValue, ref read, ref total, ref resume);
			if (nret == 0)
			{
				IntPtr current = buffer;
				for (int i = 0; i < read; i++)
				{
					SHARE_INFO_0 si = (SHARE_INFO_0)Marshal.PtrToStructure(current, typeof(SHARE_INFO_0));
					folders.Add(si.shi0_netname);
					// Entries sit next to each other in the buffer, so the pointer advances one
					// struct size per entry.
					current = new IntPtr(current.ToInt64() + structSize);
				}
				Win32.NetApiBufferFree(buffer);
			}
			else
			{
				// After the login dialog closes, the enumeration is retried once with login false.
				// A second failure therefore returns null, which callers must handle.
				if (login)
				{
					using (loginNetwork lg = new loginNetwork(networkName))
					{
						lg.StartPosition = FormStartPosition.CenterParent;
						lg.ShowDialog(Form.ActiveForm);
					}
					folders = getFirstFolderUnc(networkName, false);
				}
				else
				{
					folders = null;
				}
			}

			return folders;
		}
	}
}
