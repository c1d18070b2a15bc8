/*
 * Builds the pieces of a folder listing: it reads files and subfolders through the filters in
 * main.set, sorts them, counts them and formats their sizes. It also writes the listing's page
 * assets to disk or packs them into a zip. filesDirList gives one folder level and is what orderBy
 * and filesOnlyAll work from, while nbFilesDir applies the same extension and pattern filters to
 * the whole tree. filterRegex is shared by all of them. The date and size sort keys are strings
 * that alphaNum compares chunk by chunk. listFilesOnly is shared static state that filesOnlyAll
 * only appends to.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Ionic.Zip;
using Ionic.Zlib;
using System.Text.RegularExpressions;
using LUD.Properties;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LUD
{
	class listing
	{
		//Name of folder
		public static string dirName(string path)
		{
			// Takes the text after the last backslash or slash. For a path ending in a backslash that text
			// is empty, so the fallback strips one trailing backslash instead, e.g. "C:\" gives
			// "C:".
			string folderName = path.Substring(path.LastIndexOfAny(@"\/".ToCharArray()) + 1);

			if (folderName == "")
			{
				return Regex.Replace(path, "\\\\$", "");
			}
			else
			{
				return folderName;
			}
		}

		//Format file size
		public static string fileSize(long size)
		{
			if (size < 1024)
			{
				// Zero and negative sizes also land here and print as "1 octet".
				if (size <= 1)
				{
					return "1 octet";
				}
				return size + " octets";
			}
			// Each band stops below the next power of 1024, so 1536 goes to convert(1536, 1024,
			// "Ko") and shows as 1.5 Ko.
			if (size < 1048576)
			{
				return convert(size, 1024, "Ko");
			}
			if (size < 1073741824)
			{
				return convert(size, 1048576, "Mo");
			}
			if (size < 1099511627776)
			{
				return convert(size, 1073741824, "Go");
			}
			if (size < 1125899906842624)
			{
				return convert(size, 1099511627776, "To");
			}
			return convert(size, 1125899906842624, "Po");
		}
		private static string convert(long size, long unitNum, string unitText)
		{
			// Rounds to one decimal. A whole result such as 2047 / 1024 = 2.0 renders as "2,0" or
			// "2.0" by culture, and the regex drops that ",0" or ".0" to show "2 Ko".
			decimal numfloat = Math.Round((decimal)size / unitNum, 1);

			return (Regex.Match(numfloat.ToString(), @"[,.]0$").Success ? Math.Round(numfloat) : numfloat) + " " + unitText;
		}

		//Copies everything to temp folder
		public static void copyDirHtml(string path)
		{
			// The img folder must already exist. Only the fonts folder is created below.
			File.WriteAllBytes(path + @"\img\currentDir.gif", toByte(Resources.currentDir));
			File.WriteAllBytes(path + @"\img\depOn.gif", toByte(Resources.depOn));
			File.WriteAllBytes(path + @"\img\depOff.gif", toByte(Resources.depOff));
			File.WriteAllBytes(path + @"\img\dir.gif", toByte(Resources.dir));
			File.WriteAllBytes(path + @"\img\dirOpen.gif", toByte(Resources.dirOpen));
			File.WriteAllBytes(path + @"\img\file.gif", toByte(Resources.file));
			File.WriteAllBytes(path + @"\img\top.gif", toByte(Resources.top));
			File.WriteAllText(path + @"\style.css", Resources.style);
			File.WriteAllText(path + @"\print.css", Resources.print);
			File.WriteAllText(path + @"\javascript.js", Resources.javascript);
			//Material css
			Directory.CreateDirectory(path + @"\fonts");
			File.WriteAllText(path + @"\fonts\material-icons.css", Resources.material_icons);
			File.WriteAllBytes(path + @"\fonts\MaterialIcons-Regular.eot", Resources.MaterialIcons_Regular);
			File.WriteAllBytes(path + @"\fonts\MaterialIcons-Regular.ttf", Resources.MaterialIcons_Regular1);
			File.WriteAllBytes(path + @"\fonts\MaterialIcons-Regular.woff", Resources.MaterialIcons_Regular2);
			File.WriteAllBytes(path + @"\fonts\MaterialIcons-Regular.woff2", Resources.MaterialIcons_Regular3);
		}

		//Sorting folders and files
		//False = file / True = folders
		public static IEnumerable<string> orderBy(List<string> path, bool type)
		{
			//By date
			if (main.set.sortBy == 4)
			{
				if (!type)
				{
					// Any nonzero orderBy means descending, done by reversing the ascending
					// result, which also reverses the order of equal keys.
					if (main.set.orderBy != 0)
					{
						return path.OrderBy(s => unixTime(s, true), new alphaNum()).Reverse();
					}
					return path.OrderBy(s => unixTime(s, true), new alphaNum());
				}
				else
				{
					if (main.set.orderBy != 0)
					{
						return path.OrderBy(s => dirName(s), new alphaNum()).Reverse();
					}
					return path.OrderBy(s => dirName(s), new alphaNum());
				}
			}
			else if (main.set.sortBy == 3)
			{
				// A sortBy of 3 keys on creation time, for folders too when dirDateCreate is set.
				if (!type || main.set.dirDateCreate)
				{
					if (main.set.orderBy != 0)
					{
						return path.OrderBy(s => unixTime(s, false), new alphaNum()).Reverse();
					}
					return path.OrderBy(s => unixTime(s, false), new alphaNum());
				}
				else
				{
					if (main.set.orderBy != 0)
					{
						return path.OrderBy(s => dirName(s), new alphaNum()).Reverse();
					}
					return path.OrderBy(s => dirName(s), new alphaNum());
				}
			}

			//By name
			if (type || main.set.sortBy == 0)
			{
				if (main.set.orderBy != 0)
				{
					return path.OrderBy(s => dirName(s), new alphaNum()).Reverse();
				}
				return path.OrderBy(s => dirName(s), new alphaNum());
			}

			//By extension
			else if (main.set.sortBy == 1)
			{

				if (main.set.orderBy != 0)
				{
					// Sorting first by name and then by extension uses the stable LINQ ordering,
					// so files with the same extension stay in name order. The key is the text
					// after the last dot, e.g. "C:\a\b.pdf" gives "pdf". A path with no dot keeps
					// itself as the key.
					return orderBy(path, true).OrderByDescending(s => Regex.Replace(s, @".+\.([^.]+)$", "$1"));
				}
				return orderBy(path, true).OrderBy(s => Regex.Replace(s, @".+\.([^.]+)$", "$1"));
			}

			//By weight
			if (main.set.orderBy != 0)
			{
				// Size keys are byte counts as strings, so alphaNum compares them as numbers.
				return path.OrderBy(s => fileOctet(s), new alphaNum()).Reverse();
			}
			return path.OrderBy(s => fileOctet(s), new alphaNum());
		}
		public static string fileOctet(string path)
		{
			long length = 0;

			try
			{
				// When FileInfo fails, for example on a folder path, the size counts as 0.
				FileInfo fi = new FileInfo(path);
				length = fi.Length;
			}
			catch (Exception) { }

			return length.ToString();
		}
		public static string unixTime(string path, bool edit)
		{
			DateTime date;
			TimeSpan span;

			try
			{
				//Date modification
				if (!edit)
				{
					date = new FileInfo(path).CreationTime;
				}
				else
				{
					date = new FileInfo(path).LastWriteTime;
				}
			}
			catch (Exception)
			{
				// An unreadable item gets "0" and therefore sorts as the oldest.
				return "0";
			}

			//Unix time, in ticks: a whole number, so alphaNum compares it as a number to the last digit
			span = date - new DateTime(1970, 1, 1, 0, 0, 0);
			return span.Ticks.ToString();
		}
		/// <summary>
		/// Splits both strings into runs of digits and runs of non-digits and compares them pair by
		/// pair. Digit runs compare as numbers, so a run "2" comes before "10". Other runs compare
		/// as text. The first unequal pair decides, and when all compared pairs match, the shorter
		/// string comes first. A null on either side counts as equal.
		/// </summary>
		public class alphaNum : IComparer<string>
		{
			public int Compare(string s1, string s2)
			{
				if (s1 == null) { return 0; }
				if (s2 == null) { return 0; }

				int len1 = s1.Length;
				int len2 = s2.Length;
				int marker1 = 0;
				int marker2 = 0;

				while (marker1 < len1 && marker2 < len2)
				{
					char ch1 = s1[marker1];
					char ch2 = s2[marker2];
					// These buffers are sized to the whole string and rebuilt for every chunk
					// pair, so each chunk string carries unused padding after its characters.
					char[] space1 = new char[len1];
					int loc1 = 0;
					char[] space2 = new char[len2];
					int loc2 = 0;

					do
					{
						space1[loc1++] = ch1;
						marker1++;

						if (marker1 >= len1) { break; }
						ch1 = s1[marker1];

					}
					while (char.IsDigit(ch1) == char.IsDigit(space1[0]));

					do
					{
						space2[loc2++] = ch2;
						marker2++;

						if (marker2 >= len2) { break; }
						ch2 = s2[marker2];
					}
					while (char.IsDigit(ch2) == char.IsDigit(space2[0]));

					string parts1 = new string(space1);
					string parts2 = new string(space2);
					int result;

					if (char.IsDigit(space1[0]) && char.IsDigit(space2[0]))
					{
						long thisNumericChunk;
						try{
							// A digit run that long.Parse rejects counts as 0.
							thisNumericChunk = long.Parse(parts1);
						}
						catch(Exception){
							thisNumericChunk = 0;
						}
						long thatNumericChunk;
						try{
							thatNumericChunk = long.Parse(parts2);
						}
						catch(Exception){
							thatNumericChunk = 0;
						}
						result = thisNumericChunk.CompareTo(thatNumericChunk);
					}
					else
					{
						result = parts1.CompareTo(parts2);
					}

					if (result != 0)
					{
						return result;
					}
				}
				return len1 - len2;
			}
		}

		//Filters files and directories
		public static List<string> filesDirHidden(List<string> list, bool filesDir)
		{
			int mark = 0;
			if (filesDir)
			{
				DirectoryInfo di;
				foreach (string dir in list.ToList())
				{
					di = new DirectoryInfo(dir);
					if ((di.Attributes & FileAttributes.Hidden) != 0)
					{
						list.RemoveAt(mark);
						mark--;
					}
					mark++;
				}
			}

			return list;
		}
		/// <summary>
		/// Returns one level of subfolders (filesDir true) or files (false), filtered by the
		/// settings. Any enumeration error gives an empty list, not an exception.
		/// </summary>
		public static List<string> filesDirList(string path, bool filesDir)
		{
			List<string> list;
			try
			{
				if (filesDir)
				{
					if (!main.set.filesDirHidden)
					{
						//Filter directories
						var items = from dir in Directory.EnumerateDirectories(path)
									let info = new DirectoryInfo(dir)
									where (info.Attributes & FileAttributes.Hidden) == 0
									select dir;
						list = items.ToList();
					}
					else
					{
						//Get all directories
						list = Directory.EnumerateDirectories(path).ToList();
					}
				}
				else
				{
					//Filter files
					if (!main.set.dir)
					{
						if (main.set.extInc && main.set.extFiltersInc != "")
						{
							IEnumerable<string> include;
							include = Directory.GetFiles(path);

							// The lookbehind at end of string requires ".ext" to end the path. The
							// setting is inserted as a raw alternation, so "jpg|png" matches
							// "a.JPG" ignoring case.
							Regex search = new Regex("$(?<=\\.(" + main.set.extFiltersInc + "))", RegexOptions.IgnoreCase);
							include = include.Where(file => search.IsMatch(file));

							include = filterRegex(include);

							list = include.ToList();
						}
						else if (!main.set.extInc && main.set.extFiltersExc != "")
						{
							IEnumerable<string> exclude;
							exclude = Directory.GetFiles(path);

							Regex search = new Regex("$(?<=\\.(" + main.set.extFiltersExc + "))", RegexOptions.IgnoreCase);
							exclude = exclude.Where(file => !search.IsMatch(file));

							exclude = filterRegex(exclude);

							list = exclude.ToList();
						}
						else
						{
							if (main.set.regexUser != "")
							{
								IEnumerable<string> only;
								only = Directory.GetFiles(path);

								list = filterRegex(only).ToList();
							}
							else
							{
								//Get all files
								list = Directory.EnumerateFiles(path).ToList();
							}
						}
					}
					else
					{
						list = new List<string>();
					}
				}
			}
			catch (Exception)
			{
				list = new List<string>();
			}

			//Hidden files check
			if (!main.set.filesDirHidden && !filesDir)
			{
				//Filter files
				var items = from file in list
							let info = new FileInfo(file)
							where (info.Attributes & FileAttributes.Hidden) == 0
							select file;
				list = items.ToList();
			}

			return list;
		}

		//Count number of dir and files
		public static int nbFilesDir(string path, bool filesDir)
		{
			int nbFiles = 0;

			if (filesDir)
			{
				nbFiles = Directory.EnumerateDirectories(path, "*", SearchOption.AllDirectories).ToList().Count;
			}
			else if (!main.set.dir)
			{
				if (main.set.extInc && main.set.extFiltersInc != "")
				{
					IEnumerable<string> include;
					include = Directory.GetFiles(path, "*", SearchOption.AllDirectories);

					Regex search = new Regex("$(?<=\\.(" + main.set.extFiltersInc + "))", RegexOptions.IgnoreCase);
					include = include.Where(file => search.IsMatch(file));

					include = filterRegex(include);

					nbFiles = include.ToList().Count;
				}
				else if (!main.set.extInc && main.set.extFiltersExc != "")
				{
					IEnumerable<string> exclude;
					exclude = Directory.GetFiles(path, "*", SearchOption.AllDirectories);

					Regex search = new Regex("$(?<=\\.(" + main.set.extFiltersExc + "))", RegexOptions.IgnoreCase);
					exclude = exclude.Where(file => !search.IsMatch(file));

					exclude = filterRegex(exclude);

					nbFiles = exclude.ToList().Count;
				}
				else
				{
					if (main.set.regexUser != "")
					{
						IEnumerable<string> only;
						only = Directory.GetFiles(path, "*", SearchOption.AllDirectories);

						nbFiles = filterRegex(only).ToList().Count;
					}
					else
					{
						//Get all files
						nbFiles = Directory.EnumerateFiles(path, "*", SearchOption.AllDirectories).ToList().Count;
					}
				}
			}

			return nbFiles;
		}
		
		/// <summary>
		/// Matches main.set.regexUser against the file name only, not the folder part, and ignores
		/// case unless regexCase is set. The filter is lazy and runs when the caller enumerates.
		/// </summary>
		private static IEnumerable<string> filterRegex(IEnumerable<string> list)
		{
			//Regex filter
			if (main.set.regexUser != "")
			{
				Regex search = new Regex(main.set.regexUser, main.set.regexCase ? RegexOptions.None : RegexOptions.IgnoreCase);
				list = list.Where(file => search.IsMatch(Path.GetFileName(file)));
			}

			return list;
		}

		//Add files only for index.html algorythme
		public static List<string> listFilesOnly = new List<string>();
		/// <summary>
		/// Depth-first: the files of a folder are added before those of its subfolders. An
		/// exception in a subtree skips only that subtree.
		/// </summary>
		public static void filesOnlyAll(string path)
		{
			//Get dirs and files
			List<string> dirs = filesDirList(path, true);
			List<string> files = filesDirList(path, false);

			//Add final files
			listFilesOnly.AddRange(files);

			//Recursivity
			string dirname;
			string pathToDir;
			foreach (string subdir in dirs)
			{
				dirname = subdir.Substring(subdir.LastIndexOfAny(@"\/".ToCharArray()) + 1);
				// Rebuilds the child path from its last segment. Hidden subfolders were already
				// dropped by filesDirList.
				pathToDir = path + "\\" + dirname;

				try
				{
					filesOnlyAll(pathToDir);
				}
				catch (Exception) { }
			}
		}

		//Create zip file
		public static void createZip(string listName, string listFullName, string pathOut, string list)
		{
			using (ZipFile zip = new ZipFile())
			{
				//Set password
				if (main.zipPass != "")
				{
					zip.Password = main.zipPass;
				}
				zip.CompressionLevel = CompressionLevel.BestCompression;

				if (main.set.ext != "xls" && main.set.ext != "xlsx" && main.set.ext != "csv")
				{
					byte[] bytes = Encoding.UTF8.GetBytes(list);
					list = Encoding.Default.GetString(bytes);
					zip.AddEntry(listFullName, list);
				}
				else
				{
					// Spreadsheet formats are read from a temporary file that must already exist
					// under this name. Its bytes are read here, so no handle stays open on it.
					string tempFile = Path.GetTempPath() + @"LUD.temp.xls-" + listFullName;

					zip.AddEntry(listFullName, File.ReadAllBytes(tempFile));
				}

				//Add files
				if (!main.set.sourceOnline)
				{
					if (main.set.ext == "htm" || main.set.ext == "html")
					{
						//Add Styles
						zip.AddEntry(listName + "_files/style.css", Resources.style);
						zip.AddEntry(listName + "_files/print.css", Resources.print);
						zip.AddEntry(listName + "_files/javascript.js", Resources.javascript);

						//Add images
						zip.AddEntry(listName + "_files/img/currentDir.gif", toByte(Resources.currentDir));
						zip.AddEntry(listName + "_files/img/depOn.gif", toByte(Resources.depOn));
						zip.AddEntry(listName + "_files/img/depOff.gif", toByte(Resources.depOff));
						zip.AddEntry(listName + "_files/img/dir.gif", toByte(Resources.dir));
						zip.AddEntry(listName + "_files/img/dirOpen.gif", toByte(Resources.dirOpen));
						zip.AddEntry(listName + "_files/img/file.gif", toByte(Resources.file));
						zip.AddEntry(listName + "_files/img/top.gif", toByte(Resources.top));

						//Material icons
						zip.AddEntry(listName + "_files/fonts/material-icons.css", Resources.material_icons);
						zip.AddEntry(listName + "_files/fonts/MaterialIcons-Regular.eot", Resources.MaterialIcons_Regular);
						zip.AddEntry(listName + "_files/fonts/MaterialIcons-Regular.ttf", Resources.MaterialIcons_Regular1);
						zip.AddEntry(listName + "_files/fonts/MaterialIcons-Regular.woff", Resources.MaterialIcons_Regular2);
						zip.AddEntry(listName + "_files/fonts/MaterialIcons-Regular.woff2", Resources.MaterialIcons_Regular3);
					}
				}

				// pathOut is joined directly, so it must end with a path separator.
				zip.Save(pathOut + listName + ".zip");
			}
		}
		/// <summary>
		/// Encodes the bitmap as GIF bytes in memory so it can be a zip entry without a temporary
		/// file.
		/// </summary>
		public static byte[] toByte(Bitmap bitmap)
		{
			MemoryStream stream = new MemoryStream();
			bitmap.Save(stream, ImageFormat.Gif);
			return stream.ToArray();
		}
	}
}
