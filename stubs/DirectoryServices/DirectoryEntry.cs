/*
 * Stand-in for the Windows network's "WinNT:" directory provider, which this machine lacks. It has
 * only the members that network.getNetworkComputers calls and reads the folder tree named by the
 * environment variable LUD_NETWORK: <workgroup>/<computer>/<share>/. "WinNT:" has the workgroups
 * as its children, and a workgroup has its computers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.DirectoryServices
{
	public class DirectoryEntry : IDisposable
	{
		private readonly string folder;

		public DirectoryEntry(string path)
			: this(path == "WinNT:" ? Environment.GetEnvironmentVariable("LUD_NETWORK") : path, "Namespace")
		{
		}

		private DirectoryEntry(string folder, string schemaClassName)
		{
			this.folder = folder;
			SchemaClassName = schemaClassName;
		}

		public string Name { get { return Path.GetFileName(folder); } }
		public string SchemaClassName { get; private set; }

		public IEnumerable<DirectoryEntry> Children
		{
			get
			{
				string childClass = SchemaClassName == "Namespace" ? "Domain" : "Computer";
				return Directory.GetDirectories(folder).OrderBy(child => child).Select(child => new DirectoryEntry(child, childClass)).ToList();
			}
		}

		public void Close() { }
		public void Dispose() { }
	}
}
