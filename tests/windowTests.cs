/*
 * Builds the main window with a folder as its argument, calls generate directly, and reads the
 * list written to main.set.outputFolder. main.checkList is cleared first, so only the argument can
 * fill it.
 */
using System.IO;
using Xunit;

namespace LUD.Tests
{
	public class windowTests
	{
		[Fact]
		public void generateWritesTheListOfTheFolderGivenAsArgument()
		{
			string root = testTree.make();
			string output = testTree.start(root, "txt");
			main.set.outputFolder = Path.GetDirectoryName(output);
			main.checkList.Clear();
			// The written file takes this name plus the .txt extension.
			main.set.outFileName = "Photos list";

			using (main window = new main(new[] { root }))
			{
				window.generate(null, null);
			}

			string list = File.ReadAllText(Path.Combine(main.set.outputFolder, "Photos list.txt"));
			Assert.Contains("# Directorie : Photos", list);
			Assert.Contains("|----[Summer]", list);
			Assert.Equal(new[] { root }, main.checkList);
		}

		[Fact]
		public void languageSwitchChangesTheNextListsWords()
		{
			string root = testTree.make();
			string output = testTree.start(root, "txt");
			main.set.outputFolder = Path.GetDirectoryName(output);
			main.checkList.Clear();
			// closeAppAfterGen is turned off before generate is called twice on the same window.
			main.set.closeAppAfterGen = false;

			using (main window = new main(new[] { root }))
			{
				// setLanguage(0) gives French words and the file name Liste; setLanguage(1) goes
				// back to English and List.
				window.setLanguage(0);
				window.generate(null, null);
				Assert.Contains("# 3 dossiers", File.ReadAllText(Path.Combine(main.set.outputFolder, "Liste.txt")));
				window.setLanguage(1);
				window.generate(null, null);
				Assert.Contains("# 3 folders", File.ReadAllText(Path.Combine(main.set.outputFolder, "List.txt")));
			}
		}
	}
}
