using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LUD.Tests
{
	// A made folder tree, two levels deep, and the settings of a first start
	static class testTree
	{
		public static string make()
		{
			string root = Path.Combine(Path.GetTempPath(), "lud-" + Path.GetRandomFileName(), "Photos");
			Directory.CreateDirectory(Path.Combine(root, "Summer", "Beach"));
			Directory.CreateDirectory(Path.Combine(root, "Winter"));
			File.WriteAllText(Path.Combine(root, "notes.txt"), "notes");
			File.WriteAllText(Path.Combine(root, "Summer", "sun.jpg"), new string('x', 2048));
			File.WriteAllText(Path.Combine(root, "Summer", "sea.png"), "sea");
			File.WriteAllText(Path.Combine(root, "Summer", "Beach", "sand.jpg"), "sand");
			return root;
		}

		// Settings as at a first start, with English words; the list of root goes to out/List.ext
		public static string start(string root, string ext)
		{
			main.set.Reset();
			main.set.files = main.set.dir = false;
			main.set.ext = ext;
			main.set.language = 1;
			main.lang.Clear();
			foreach (System.Collections.DictionaryEntry entry in LanguageStrings.array()) main.lang[entry.Key] = entry.Value;
			main.checkList = new List<string> { root };
			main.zipPass = "";
			string output = Directory.CreateDirectory(Path.Combine(Directory.GetParent(root).FullName, "out")).FullName;
			main.pathFileOut = output + "\\List." + ext;
			return Path.Combine(output, "List." + ext);
		}
	}
}
