/*
 * Runs the HTML writer over the tree from testTree and checks the page text and the files written
 * beside the page. Each test first calls testTree.make and testTree.start, because start resets
 * the shared static settings in main.set and points main.pathFileOut at an out folder next to the
 * tree. The test then changes a few settings before calling html.writeHTML. The second test calls
 * the writer twice, deleting the first page and changing settings in between.
 */
using System.IO;
using System.Linq;
using Ionic.Zip;
using Xunit;

namespace LUD.Tests
{
	public class htmlTests
	{
		[Fact]
		public void htmlListNestsItemsAndWritesItsAssetsFolder()
		{
			string root = testTree.make();
			string output = testTree.start(root, "htm");
			main.set.filesSize = true;

			html.writeHTML();

			string page = File.ReadAllText(output);
			Assert.Contains("<html lang=\"en\">", page);
			Assert.Contains("<link rel=\"stylesheet\" href=\"List_files/style.css\">", page);
			// The counts are those of the made tree: 3 folders (Summer, Beach, Winter) and 4 files
			// (notes.txt, sun.jpg, sea.png, sand.jpg).
			Assert.Contains("<p>3 folders - 4 files</p>", page);
			Assert.Contains("<span title=\"Relative path : Summer\">Summer</span>\r\n<ul>\r\n<li class=\"dir\">" +
				"<img class=\"dep\" src=\"List_files/img/depOn.gif\" alt=\"\" onclick=\"toggle(this)\"><img src=\"List_files/img/dirOpen.gif\" alt=\"\"> " +
				"<span title=\"Relative path : Summer/Beach\">Beach</span>", page);
			// sun.jpg holds 2048 one-byte characters, so with filesSize on it shows as 2 Ko.
			Assert.Contains("<span title=\"Relative path : Summer/sun.jpg\">sun.jpg</span> <span class=\"info\">- 2 Ko</span>", page);
			Assert.Contains("<span title=\"Relative path : Winter\">Winter</span> <span class=\"info\"> - Empty</span>", page);
			string assets = Path.Combine(Path.GetDirectoryName(output), "List_files");
			// Each path is cut to the part after the assets folder and sorted ordinally, so the
			// check does not depend on the order the file system returns.
			string[] files = Directory.GetFiles(assets, "*", SearchOption.AllDirectories).Select(f => f.Substring(assets.Length + 1)).OrderBy(f => f, System.StringComparer.Ordinal).ToArray();
			Assert.Equal(new[] { "fonts/MaterialIcons-Regular.eot", "fonts/MaterialIcons-Regular.ttf", "fonts/MaterialIcons-Regular.woff",
				"fonts/MaterialIcons-Regular.woff2", "fonts/material-icons.css", "img/currentDir.gif", "img/depOff.gif", "img/depOn.gif",
				"img/dir.gif", "img/dirOpen.gif", "img/file.gif", "img/top.gif", "javascript.js", "print.css", "style.css" }, files);
			Assert.Contains("function toggle", File.ReadAllText(Path.Combine(assets, "javascript.js")));
		}

		[Fact]
		public void onlineAssetsLinkTheSiteAndAZipHoldsPageAndAssets()
		{
			string root = testTree.make();
			string output = testTree.start(root, "html");
			main.set.sourceOnline = true;

			html.writeHTML();

			Assert.Contains("<link rel=\"stylesheet\" href=\"http://listing-tool.example/style.css\">", File.ReadAllText(output));
			// With sourceOnline the stylesheet link points to a web address, and no List_files
			// folder is written beside the page.
			Assert.False(Directory.Exists(Path.Combine(Path.GetDirectoryName(output), "List_files")));

			// Deleting the page leaves the out folder empty, so the check below can demand that
			// the folder holds the zip alone.
			File.Delete(output);
			main.set.sourceOnline = false;
			main.set.zipList = true;
			html.writeHTML();

			Assert.Equal(new[] { Path.ChangeExtension(output, "zip") }, Directory.GetFiles(Path.GetDirectoryName(output)));
			using (ZipFile zip = ZipFile.Read(Path.ChangeExtension(output, "zip")))
			{
				Assert.Contains("List.html", zip.EntryFileNames);
				Assert.Contains("List_files/img/dirOpen.gif", zip.EntryFileNames);
				Assert.Contains("List_files/fonts/material-icons.css", zip.EntryFileNames);
				// The count 16 equals the page plus the 15 asset files checked in the first test.
				Assert.Equal(16, zip.Count);
			}
		}
	}
}
