/*
 * Runs the text and CSV list writers over the made tree and checks their lines, and checks the
 * password on a zipped text list. Each test resets the settings through testTree.start, then
 * changes only the ones it needs.
 */
using System.IO;
using Ionic.Zip;
using Xunit;

namespace LUD.Tests
{
	public class listTests
	{
		[Fact]
		public void textListShowsEachItemByItsNameNestedWithCounts()
		{
			string root = testTree.make();
			string output = testTree.start(root, "txt");
			// nbElms adds the folder and file counts after each folder line, such as "1 folder, 3
			// files" for Summer.
			main.set.nbElms = true;

			TextExporter.writeTXT();

			string[] lines = File.ReadAllLines(output);
			Assert.Contains("# Directorie : Photos", lines);
			Assert.Contains("# 3 folders", lines);
			Assert.Contains("# 4 files", lines);
			Assert.Contains("|----[Summer] - 1 folder, 3 files", lines);
			// Each level deeper adds one more prefix: Beach sits under Summer, and sand.jpg sits
			// under Beach.
			Assert.Contains("|    |----[Beach] - 0 folder, 1 file", lines);
			Assert.Contains("|         |----sand.jpg", lines);
			Assert.Contains("|    |----sea.png", lines);
			// Winter has no content, so it is marked Empty instead of showing counts.
			Assert.Contains("|----[Winter] - Empty", lines);
			Assert.Contains("|----notes.txt", lines);
		}

		[Fact]
		public void spreadsheetListWritesARowPerItem()
		{
			string root = testTree.make();
			string output = testTree.start(root, "csv");

			xls.writeXLS();

			// The "\\" joins of xls.cs stay in the paths (MONO_IOMAP maps them)
			string[] rows = File.ReadAllText(output).Replace('\\', '/').Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries);
			Assert.Equal("Name/tree,Type,Access path", rows[0]);
			Assert.Equal("[Summer],folder," + Path.Combine(root, "Summer"), rows[1]);
			Assert.Equal("    [Beach],folder," + Path.Combine(root, "Summer", "Beach"), rows[2]);
			// The Type column holds the extension in capitals, JPG for sand.jpg.
			Assert.Equal("         sand.jpg,JPG," + Path.Combine(root, "Summer", "Beach", "sand.jpg"), rows[3]);
			Assert.Equal("notes.txt,TXT," + Path.Combine(root, "notes.txt"), rows[7]);
			// The 8 rows are the header plus one row for each of the 7 items in the tree.
			Assert.Equal(8, rows.Length);
		}

		[Fact]
		public void zippedListOpensWithItsPassword()
		{
			string root = testTree.make();
			string output = testTree.start(root, "txt");
			main.set.zipList = true;
			// zipPass is set after start, because start clears it.
			main.zipPass = "secret";

			TextExporter.writeTXT();

			// With zipList on, only the zip remains, and no plain List.txt is left beside it.
			Assert.False(File.Exists(output));
			using (ZipFile zip = ZipFile.Read(Path.ChangeExtension(output, "zip")))
			using (MemoryStream list = new MemoryStream())
			{
				// A wrong password must fail before the right one is tried.
				Assert.Throws<BadPasswordException>(() => zip["List.txt"].ExtractWithPassword(new MemoryStream(), "wrong"));
				zip["List.txt"].ExtractWithPassword(list, "secret");
				Assert.Contains("|----[Summer]", System.Text.Encoding.UTF8.GetString(list.ToArray()));
			}
		}
	}
}
