/*
 * Checks network discovery and login against a workgroup/computer/share folder tree built in the
 * temp folder. makeNetwork points the LUD_NETWORK variable at that tree and puts the stubs folder
 * first on PATH, so the commands there are found before any others. It also clears
 * network.networkComputers, so no computer list from an earlier test remains. It ends with
 * testTree.start so that settings and language words are reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace LUD.Tests
{
	// The network stand-ins of stubs/ on a made tree: <workgroup>/<computer>/<share>/
	public class networkTests
	{
		private static string makeNetwork()
		{
			string folder = Path.Combine(Path.GetTempPath(), "lud-net-" + Path.GetRandomFileName());
			Directory.CreateDirectory(Path.Combine(folder, "HOME", "OPEN", "Music"));
			Directory.CreateDirectory(Path.Combine(folder, "HOME", "OPEN", "Public"));
			Directory.CreateDirectory(Path.Combine(folder, "WORK", "LOCKED", "Invoices"));
			// The password file under LOCKED holds the same user and password pair that the login
			// test below uses to succeed.
			File.WriteAllText(Path.Combine(folder, "WORK", "LOCKED", "password"), "admin secret\n");
			Environment.SetEnvironmentVariable("LUD_NETWORK", folder);
			// The stubs folder is reached by going four levels up from the test binaries' base
			// directory.
			string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs"));
			Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
			network.networkComputers.Clear();
			testTree.start(folder, "txt");
			return folder;
		}

		[Fact]
		public void computersAndTheSharesOfAnOpenOne()
		{
			// MYOPEN is added under HOME, beside OPEN, before the computer list is read.
			Directory.CreateDirectory(Path.Combine(makeNetwork(), "HOME", "MYOPEN"));

			// The expected order is the HOME computers MYOPEN and OPEN, then LOCKED from WORK.
			Assert.Equal(new List<string> { "MYOPEN", "OPEN", "LOCKED" }, network.getNetworkComputers());
			Assert.Equal(new List<string> { "Music", "Public" }, network.getFirstFolderUnc("OPEN", true));
			// Both a protected computer and an unknown one give null instead of a share list.
			Assert.Null(network.getFirstFolderUnc("LOCKED", false));
			Assert.Null(network.getFirstFolderUnc("NOWHERE", false));
		}

		[Fact]
		public void loginOpensTheSharesOfAProtectedComputer()
		{
			makeNetwork();

			// A wrong password throws an Exception whose message contains "bad password", while an
			// empty password throws with exactly "Field empty".
			Exception wrong = Assert.Throws<Exception>(() => network.authUNC("LOCKED", "admin", "guess"));
			Assert.Contains("bad password", wrong.Message);
			Assert.Equal("Field empty", Assert.Throws<Exception>(() => network.authUNC("LOCKED", "admin", "")).Message);
			// The failed logins leave LOCKED closed.
			Assert.Null(network.getFirstFolderUnc("LOCKED", false));

			network.authUNC("LOCKED", "admin", "secret");

			Assert.Equal(new List<string> { "Invoices" }, network.getFirstFolderUnc("LOCKED", false));
		}
	}
}
