/*
 * Checks the listing helpers that the writers use: filtering a folder's items, sort keys, size
 * text and counts, plus the text and CSV output of the display options. makeRules adds a Rules
 * folder to the made tree. Its four files differ in name case, size, write time and creation
 * order, and it also holds a dot-named file, a dot-named folder and a subfolder. Tests change
 * main.set fields one after another, so each assertion sees every earlier change made in the same
 * test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace LUD.Tests
{
	// The listing rules that the writers rest on
	public class rulesTests
	{
		// Files made one after the other (creation order), with other names, sizes and write times
		private static string makeRules()
		{
			string root = testTree.make();
			testTree.start(root, "txt");
			string rules = Directory.CreateDirectory(Path.Combine(root, "Rules")).FullName;
			string[] names = { "Photo.JPG", "file10.txt", "notes.md", "file2.txt" };
			int[] sizes = { 5000, 300, 1, 20 };
			int[] writeHours = { 2, 4, 3, 1 };
			for (int i = 0; i < names.Length; i++)
			{
				File.WriteAllText(Path.Combine(rules, names[i]), new string('x', sizes[i]));
				// Write times are now plus 2, 4, 3 and 1 hours, so by write time the order is
				// file2.txt, Photo.JPG, notes.md, file10.txt.
				File.SetLastWriteTime(Path.Combine(rules, names[i]), DateTime.Now.AddHours(writeHours[i]));
				// The pause spaces the creation times, so creation order follows the array:
				// Photo.JPG, file10.txt, notes.md, file2.txt.
				Thread.Sleep(20);
			}
			File.WriteAllText(Path.Combine(rules, ".hidden.txt"), "");
			Directory.CreateDirectory(Path.Combine(rules, ".cache"));
			Directory.CreateDirectory(Path.Combine(rules, "sub"));
			File.WriteAllText(Path.Combine(rules, "sub", "deep.jpg"), "");
			return rules;
		}

		private static string[] names(IEnumerable<string> paths)
		{
			return paths.Select(Path.GetFileName).ToArray();
		}

		private static string[] files(string folder)
		{
			// The ordinal sort puts capitals first, so Photo.JPG comes before notes.md and
			// file10.txt before file2.txt.
			return names(listing.filesDirList(folder, false)).OrderBy(name => name, StringComparer.Ordinal).ToArray();
		}

		[Fact]
		public void filtersChooseTheItemsOfAFolder()
		{
			string rules = makeRules();
			main.set.filesDirHidden = false;
			// Extensions are separated by "|", and Photo.JPG passes "jpg", so the match ignores
			// case.
			main.set.extFiltersInc = "jpg|md";
			Assert.Equal(new[] { "Photo.JPG", "notes.md" }, files(rules));
			// With extInc off, the exclude list applies and the include list set above no longer
			// does.
			main.set.extInc = false;
			main.set.extFiltersExc = "jpg|md";
			Assert.Equal(new[] { "file10.txt", "file2.txt" }, files(rules));
			main.set.extFiltersExc = "";
			// "^FILE" matches file10 and file2 only while regexCase is off; turning regexCase on
			// leaves no match.
			main.set.regexUser = "^FILE";
			Assert.Equal(new[] { "file10.txt", "file2.txt" }, files(rules));
			main.set.regexCase = true;
			Assert.Empty(files(rules));
			main.set.regexUser = "";
			// While filesDirHidden is false, the dot-named .hidden.txt and .cache are left out, so
			// sub is the only folder.
			Assert.DoesNotContain(".hidden.txt", files(rules));
			Assert.Equal(new[] { "sub" }, names(listing.filesDirList(rules, true)));
			main.set.filesDirHidden = true;
			Assert.Contains(".hidden.txt", files(rules));
			Assert.Equal(2, listing.filesDirList(rules, true).Count);
			string cache = Path.Combine(rules, ".cache"), sub = Path.Combine(rules, "sub");
			// Called directly, filesDirHidden drops both copies of .cache from the given list and
			// keeps sub.
			Assert.Equal(new[] { sub }, listing.filesDirHidden(new List<string> { cache, sub, cache }, true));
			// Setting dir leaves filesDirList with no files for this folder.
			main.set.dir = true;
			Assert.Empty(files(rules));
		}

		[Fact]
		public void sortKeysOrderTheFiles()
		{
			string rules = makeRules();
			main.set.filesDirHidden = false;
			List<string> list = listing.filesDirList(rules, false);
			// sorted sets the key and reorders the same list. The expected orders below show that
			// keys 0 to 4 sort by name, extension, size, creation time and write time.
			Func<byte, string[]> sorted = sortBy => { main.set.sortBy = sortBy; return names(listing.orderBy(list, false)); };

			// Name order is natural and ignores case: file2 comes before file10, and notes before
			// Photo.
			Assert.Equal(new[] { "file2.txt", "file10.txt", "notes.md", "Photo.JPG" }, sorted(0));
			Assert.Equal(new[] { "Photo.JPG", "notes.md", "file2.txt", "file10.txt" }, sorted(1));
			Assert.Equal(new[] { "notes.md", "file2.txt", "file10.txt", "Photo.JPG" }, sorted(2));
			Assert.Equal(new[] { "Photo.JPG", "file10.txt", "notes.md", "file2.txt" }, sorted(3));
			Assert.Equal(new[] { "file2.txt", "Photo.JPG", "notes.md", "file10.txt" }, sorted(4));
			main.set.orderBy = 1;
			// orderBy 1 reverses the order, giving the largest file first, from 5000 characters
			// down to 1.
			Assert.Equal(new[] { "Photo.JPG", "file10.txt", "file2.txt", "notes.md" }, sorted(2));
			Assert.True(new listing.alphaNum().Compare("file2", "file10") < 0);

			// Within one second, 0.76 s comes before 0.8 s
			DateTime second = new DateTime(2024, 5, 1, 12, 0, 0);
			File.SetLastWriteTime(list[0], second.AddMilliseconds(800));
			File.SetLastWriteTime(list[1], second.AddMilliseconds(760));
			// orderBy is still 1 from above, so it is set back to ascending before the write-time
			// check, where list[1] must lead.
			main.set.orderBy = 0;
			Assert.Equal(names(new[] { list[1], list[0] }), sorted(4).Take(2));
		}

		[Fact]
		public void fileSizeBands()
		{
			// Under fr-FR, 1536 bytes is 1536/1024 = 1.5 Ko and is written with a decimal comma.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
			// Units step by 1024, so 1048576 is 1 Mo and 3221225472 is 3 Go. Zero still reads "1
			// octet", and 2047 bytes (about 1.999 Ko) shows as 2 Ko.
			Assert.Equal(new[] { "1 octet", "1023 octets", "1,5 Ko", "2 Ko", "1 Mo", "3 Go", "1 To", "2 Po" },
				new long[] { 0, 1023, 1536, 2047, 1048576, 3221225472, 1099511627776, 2251799813685248 }.Select(listing.fileSize));
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			// Under en-US, 2047 bytes still gives "2 Ko" with the same unit words.
			Assert.Equal("2 Ko", listing.fileSize(2047));
		}

		[Fact]
		public void countsFollowTheFilterAndFilesOnlyFlattensSubfolders()
		{
			string root = testTree.make();
			string output = testTree.start(root, "txt");
			main.set.extFiltersInc = "jpg";
			// The count is 2, matching sun.jpg and sand.jpg, which both lie in subfolders, so the
			// count goes below root.
			Assert.Equal(2, listing.nbFilesDir(root, false));

			main.set.extFiltersInc = "";
			main.set.files = true;
			TextExporter.writeTXT();

			string[] lines = File.ReadAllLines(output);
			// Skip(5) passes the opening header lines. After the counts, the rule line and two
			// blank lines, the four files follow by name, with no folder lines.
			Assert.Equal(new[] { "# 0 folder", "# 4 files", "#############################################", "", "",
				"|----notes.txt", "|----sand.jpg", "|----sea.png", "|----sun.jpg" }, lines.Skip(5));
		}

		[Fact]
		public void displayOptionsInTextAndSpreadsheetLists()
		{
			string root = testTree.make();
			string output = testTree.start(root, "txt");
			// With subDir off, only the root's own items are listed: Summer, Winter and notes.txt,
			// so notes is CSV row 3.
			main.set.subDir = false;
			main.set.filesSize = main.set.nbElms = main.set.dirDateCreate = true;
			main.set.filesDateCreate = main.set.filesDateEdit = main.set.deleteExt = main.set.incLinkPath = true;
			// formatDate "yyyy" cuts every date down to the year, so the expected text can be
			// built from the current year.
			main.set.formatDate = "yyyy";
			string year = DateTime.Now.ToString("yyyy");

			TextExporter.writeTXT();
			main.set.ext = "csv";
			// The output path is switched to .csv so the CSV does not overwrite List.txt, because
			// both files are read below.
			main.pathFileOut = Path.ChangeExtension(main.pathFileOut, "csv");
			xls.writeXLS();

			string list = File.ReadAllText(output);
			// The header size is 5 octets, the size of notes.txt alone, so files in subfolders are
			// not added while subDir is off.
			Assert.Contains("# 5 octets\r\n", list);
			Assert.Contains("\r\n|----[Summer] - Create : " + year + "\r\n", list);
			// deleteExt drops .txt from the shown name.
			Assert.Contains("\r\n|----notes - 5 octets - Create : " + year + " - Last write : " + year, list);
			string[] rows = File.ReadAllLines(Path.ChangeExtension(output, "csv"));
			Assert.Equal("Name/tree,Type,Size,Modification date,Creation date,Number of elements,Access path", rows[0]);
			// The folder row leaves size and modification date empty, and its count contains a
			// comma, so it is quoted.
			Assert.Equal("[Summer],folder,,," + year + ",\"1 folder, 3 files\"," + Path.Combine(root, "Summer"), rows[1]);
			Assert.Equal("notes,TXT,5 octets," + year + "," + year + ",," + Path.Combine(root, "notes.txt"), rows[3]);
		}
	}
}
