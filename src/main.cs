/*
 * Builds the main window in code and keeps each option in step with the stored settings through
 * paired loader and saver delegates registered by the control builders. Loaders push settings into
 * controls at start, reset and language change; savers pull them back before generating or saving.
 * The folder tree fills lazily and mirrors its ticked nodes into checkList. generate hands that
 * list, with the output path, to the text, HTML or spreadsheet writer. Captions come from one
 * shared Hashtable, keyed by each control's Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LUD
{
	//Main window: folders to list, options, menus and the Generate button
	class main : Form
	{
		public static Properties.Settings set = Properties.Settings.Default;
		/// <summary>
		/// Language 1 picks LanguageStrings and any other value picks LocalizedStrings. This one
		/// table is read by the writers and refilled in place by setLanguage.
		/// </summary>
		public static Hashtable lang = set.language == 1 ? LanguageStrings.array() : LocalizedStrings.array();
		public static List<string> checkList = new List<string>();
		public static string version = typeof(main).Assembly.GetName().Version.ToString(3);
		/// <summary>
		/// The HTML writer compares file names against this one to leave the program out of a
		/// listing.
		/// </summary>
		public static string exeName = Path.GetFileName(typeof(main).Assembly.Location);
		public static string pathFileOut;
		/// <summary>
		/// Copied from the password field on each generate; it is never read from settings.
		/// </summary>
		public static string zipPass = "";
		/// <summary>
		/// Read once when the type loads; it is 0 when the Word.Application class has no CurVer key
		/// or value.
		/// </summary>
		public static int wordVersion = officeVersion();

		//Each option's control is set from main.set by its loader and read back by its saver
		private readonly List<Action> loaders = new List<Action>();
		private readonly List<Action> savers = new List<Action>();
		private readonly MenuStrip menuStrip = new MenuStrip();
		private readonly TreeView tree = new TreeView { CheckBoxes = true, Dock = DockStyle.Fill };
		/// <summary>
		/// This field has no loader or saver, so the archive password is not stored with the
		/// settings.
		/// </summary>
		private TextBox fieldPassArchive;

		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new main(args));
		}

		public main(string[] args)
		{
			ClientSize = new Size(470, 490);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;

			//Menus
			ToolStripMenuItem menuLangue = new ToolStripMenuItem { Name = "menuLangue" };
			ToolStripMenuItem menuLangueFrench = menu(menuLangue, "menuLangueFrench", (s, e) => setLanguage(0));
			ToolStripMenuItem menuLangueEnglish = menu(menuLangue, "menuLangueEnglish", (s, e) => setLanguage(1));
			// This is registered first, so loaders[0] in setLanguage refreshes just these two
			// check marks.
			loaders.Add(() => { menuLangueFrench.Checked = set.language == 0; menuLangueEnglish.Checked = set.language == 1; });
			ToolStripMenuItem menuOther = new ToolStripMenuItem { Name = "menuOther" };
			// rightClick updates the registry and the setting together.
			menuCheck(menuOther, "menuAddRightClick", () => set.appRightClick, rightClick);
			menuCheck(menuOther, "menuCurrentDirAutoselect", () => set.currentDirAutoSelect, v => set.currentDirAutoSelect = v);
			menuCheck(menuOther, "menuCloseProgramAfterGen", () => set.closeAppAfterGen, v => set.closeAppAfterGen = v);
			menuCheck(menuOther, "menuDebugMode", () => set.debugMode, v => set.debugMode = v);
			menuOther.DropDownItems.Add(new ToolStripSeparator());
			// Every saver runs before Save, so the stored settings match what the controls show.
			menu(menuOther, "menuRememberSettings", (s, e) => { savers.ForEach(save => save()); set.Save(); });
			// After Reset, the defaults go back into the controls, and setLanguage reapplies the
			// default language's captions and culture.
			menu(menuOther, "menuResetSettings", (s, e) => { set.Reset(); loadControls(); setLanguage(set.language); });
			menuStrip.Items.AddRange(new ToolStripItem[] { menuLangue, menuOther });

			//Folders to list
			tree.BeforeExpand += expand;
			// Only nodes with a path in Tag are tracked; the Network and computer nodes have none.
			// Each tick adds the path and each untick removes one occurrence.
			tree.AfterCheck += (s, e) =>
			{
				if (e.Node.Tag == null) return;
				if (e.Node.Checked) checkList.Add((string)e.Node.Tag);
				else checkList.Remove((string)e.Node.Tag);
			};
			// A command-line folder, such as the one the folder context-menu entry passes, comes
			// first. Otherwise the working folder is used when auto-select is on. This folder is
			// added at the top and ticked.
			string start = args.Length > 0 ? args[0] : set.currentDirAutoSelect ? Directory.GetCurrentDirectory() : null;
			if (start != null)
			{
				addNode(tree.Nodes, start, listing.dirName(start)).Checked = true;
			}
			// Desktop and Documents start with empty text; their Name lets applyLang caption them.
			addNode(tree.Nodes, Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "").Name = "specialFolderDesktop";
			addNode(tree.Nodes, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "").Name = "specialFolderDocuments";
			foreach (string drive in Directory.GetLogicalDrives())
			{
				addNode(tree.Nodes, drive, listing.dirName(drive));
			}
			// The Network node has no Tag but has a blank placeholder child, so it shows an
			// expander and expand fills it.
			tree.Nodes.Add("specialFolderNetwork", "").Nodes.Add("");

			TabControl tabs = new TabControl { Location = new Point(5, 30), Size = new Size(460, 415) };
			TabPage tabDir = new TabPage { Name = "tabControlDirToList" };
			TabPage tabOut = new TabPage { Name = "tabControlOutPut" };
			TabPage tabAdv = new TabPage { Name = "tabControlAdvanced" };
			tabs.TabPages.AddRange(new[] { tabDir, tabOut, tabAdv });
			tabDir.Controls.Add(tree);

			//Output
			GroupBox box = group(tabOut, "groupBoxOutputFolder", 5, 440, 55);
			TextBox fieldOutputFolder = text(box, 10, 22, 340, () => set.outputFolder, v => set.outputFolder = v);
			Button browse = add<Button>(box, "", 355, 20, 75);
			browse.Text = "...";
			browse.Click += (s, e) =>
			{
				using (FolderBrowserDialog dialog = new FolderBrowserDialog())
				{
					if (dialog.ShowDialog(this) == DialogResult.OK) fieldOutputFolder.Text = dialog.SelectedPath;
				}
			};
			box = group(tabOut, "groupBoxNameNType", 65, 440, 80);
			add<Label>(box, "labelFileName", 10, 25);
			text(box, 150, 22, 280, () => set.outFileName, v => set.outFileName = v);
			add<Label>(box, "labelFileFormat", 10, 52);
			// exts and the caption keys share index order. The loader maps set.ext to its index
			// (-1 clears the selection if it is not found), and the saver maps the index back.
			string[] exts = { "htm", "html", "txt", "xls", "xlsx", "csv" };
			combo(box, 150, 49, 280, new[] { "fieldSelectFormatHtm", "fieldSelectFormatHtml", "fieldSelectFormatTxt", "fieldSelectFormatXls", "fieldSelectFormatXlsx", "fieldSelectFormatCsv" },
				() => Array.IndexOf(exts, set.ext), v => set.ext = exts[v]);
			box = group(tabOut, "groupBoxHtmlSource", 150, 440, 50);
			check<RadioButton>(box, "radioOnLine", 10, 20, () => set.sourceOnline, v => set.sourceOnline = v);
			// The second radio of each pair has an empty saver; the first radio's saver alone
			// decides the setting, and both loaders set opposite values.
			check<RadioButton>(box, "radioInFolder", 150, 20, () => !set.sourceOnline, v => { });
			check<CheckBox>(box, "checkboxHideFolder", 290, 20, () => set.sourceHiddenFolder, v => set.sourceHiddenFolder = v);
			box = group(tabOut, "groupBoxCompress", 205, 440, 80);
			check<CheckBox>(box, "checkboxZipList", 10, 20, () => set.zipList, v => set.zipList = v);
			add<Label>(box, "labelPassArchive", 10, 50);
			fieldPassArchive = add<TextBox>(box, "", 190, 47, 240);
			fieldPassArchive.UseSystemPasswordChar = true;

			//Advanced
			box = group(tabAdv, "groupBoxDisplayOption", 5, 440, 160);
			check<CheckBox>(box, "checkboxLinks", 10, 20, () => set.incLinkPath, v => set.incLinkPath = v);
			check<CheckBox>(box, "checkboxDeleteExt", 220, 20, () => set.deleteExt, v => set.deleteExt = v);
			check<CheckBox>(box, "checkboxFileSize", 10, 42, () => set.filesSize, v => set.filesSize = v);
			check<CheckBox>(box, "checkboxNumberItems", 10, 64, () => set.nbElms, v => set.nbElms = v);
			check<CheckBox>(box, "checkboxDateEdit", 220, 42, () => set.filesDateEdit, v => set.filesDateEdit = v);
			add<Label>(box, "labelDateCreate", 10, 90);
			check<CheckBox>(box, "checkboxDateFolders", 150, 88, () => set.dirDateCreate, v => set.dirDateCreate = v);
			check<CheckBox>(box, "checkboxDateFiles", 290, 88, () => set.filesDateCreate, v => set.filesDateCreate = v);
			add<Label>(box, "labelDateFormat", 10, 123);
			// An empty format is saved as the language's default date format.
			text(box, 150, 120, 280, () => set.formatDate, v => set.formatDate = v == "" ? (string)lang["fieldFormatDate"] : v);
			box = group(tabAdv, "groupBoxFilter", 170, 440, 140);
			add<Label>(box, "labelList", 10, 22);
			// These checkboxes show the flags inverted. set.files means files only and set.dir
			// means folders only, so unticking Folders sets files.
			check<CheckBox>(box, "checkboxListFolders", 150, 20, () => !set.files, v => set.files = !v);
			check<CheckBox>(box, "checkboxListFiles", 290, 20, () => !set.dir, v => set.dir = !v);
			check<CheckBox>(box, "checkboxHiddenFilesFolders", 10, 42, () => set.filesDirHidden, v => set.filesDirHidden = v);
			check<CheckBox>(box, "checkboxContentSubdir", 10, 64, () => set.subDir, v => set.subDir = v);
			check<RadioButton>(box, "radioInclude", 10, 88, () => set.extInc, v => set.extInc = v);
			check<RadioButton>(box, "radioExclude", 120, 88, () => !set.extInc, v => { });
			add<Label>(box, "labelExtensions", 230, 90);
			// One field edits either the include or the exclude filter, depending on extInc.
			// Savers run in registration order, so the radio's saver updates extInc before this
			// one stores the text.
			text(box, 320, 87, 110, () => set.extInc ? set.extFiltersInc : set.extFiltersExc,
				v => { if (set.extInc) set.extFiltersInc = v; else set.extFiltersExc = v; });
			add<Label>(box, "labelRegex", 10, 113);
			text(box, 150, 110, 200, () => set.regexUser, v => set.regexUser = v);
			check<CheckBox>(box, "checkboxRegexCase", 360, 111, () => set.regexCase, v => set.regexCase = v);
			box = group(tabAdv, "groupBoxSort", 315, 440, 55);
			add<Label>(box, "labelSortingBy", 10, 24);
			combo(box, 100, 20, 120, new[] { "fieldSelectName", "fieldSelectType", "fieldSelectSize", "fieldSelectDateCreate", "fieldSelectDateEdit" },
				() => set.sortBy, v => set.sortBy = (byte)v);
			add<Label>(box, "labelOrderBy", 230, 24);
			combo(box, 320, 20, 110, new[] { "fieldSelectAsc", "fieldSelectDesc" }, () => set.orderBy, v => set.orderBy = (byte)v);

			Button buttonGenerate = add<Button>(this, "buttonGenerate", 5, 452, 460);
			buttonGenerate.Height = 32;
			buttonGenerate.Click += generate;
			Controls.Add(tabs);
			Controls.Add(menuStrip);
			MainMenuStrip = menuStrip;
			// Loaders run only after every builder has registered; applyLang then sets captions
			// and rebuilds the combo items.
			loadControls();
			applyLang();
		}

		//Writes the list of the ticked folders
		internal void generate(object sender, EventArgs e)
		{
			// With nothing ticked there is nothing to write.
			if (checkList.Count == 0) return;
			// The savers run first so the writers read current control values through main.set.
			savers.ForEach(save => save());
			// An empty folder and the name "list" with ext html give <working folder>\list.html.
			// An empty name uses the language's default file name.
			pathFileOut = (set.outputFolder == "" ? Directory.GetCurrentDirectory() : set.outputFolder) + "\\" +
				(set.outFileName == "" ? lang["defaultFileName"] : set.outFileName) + "." + set.ext;
			zipPass = fieldPassArchive.Text;
			try
			{
				// Any extension other than txt, htm or html, including csv, goes to the
				// spreadsheet writer.
				if (set.ext == "txt") TextExporter.writeTXT();
				else if (set.ext == "htm" || set.ext == "html") html.writeHTML();
				else xls.writeXLS();
			}
			catch (Exception ex) when (ex is UnauthorizedAccessException || ex is IOException)
			{
				// Only access and I/O errors are caught here; other exception types are not
				// handled in this method.
				other.exception(ex.Message, "main -> generate");
				MessageBox.Show((string)lang["errorProtectDir"], Text);
				return;
			}
			// Closing happens only after a successful write, because the catch returns.
			if (set.closeAppAfterGen) Close();
		}

		//Settings into the controls; files and dir both True (the defaults) list folders and files
		private void loadControls()
		{
			// This runs before the loaders so both filter checkboxes show ticked.
			if (set.files && set.dir) set.files = set.dir = false;
			loaders.ForEach(load => load());
		}

		//Refills the one lang table that the writers hold, then the captions and the culture
		internal void setLanguage(byte language)
		{
			set.language = language;
			Hashtable table = language == 1 ? LanguageStrings.array() : LocalizedStrings.array();
			// The table is refilled in place rather than replaced, because html.lang and others
			// captured this reference when their types loaded.
			lang.Clear();
			foreach (DictionaryEntry entry in table) lang[entry.Key] = entry.Value;
			loaders[0]();
			applyLang();
		}

		private void applyLang()
		{
			Text = lang["softName"] + " " + version;
			// The culture set here shapes the month names, separators and number formatting that
			// later writes use.
			Thread.CurrentThread.CurrentCulture = new CultureInfo((string)lang["listCulture"]);
			applyLang(Controls);
			foreach (ToolStripMenuItem item in menuStrip.Items)
			{
				item.Text = (string)lang[item.Name];
				// Separators and other items whose Name is not a key get null text, which shows as
				// empty.
				foreach (ToolStripItem sub in item.DropDownItems) sub.Text = (string)lang[sub.Name];
			}
			foreach (TreeNode node in tree.Nodes)
			{
				// Only nodes whose Name is a key are recaptioned; drives and folders keep their
				// own text.
				if (lang.ContainsKey(node.Name)) node.Text = (string)lang[node.Name];
			}
		}
		private void applyLang(Control.ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				if (lang.ContainsKey(control.Name)) control.Text = (string)lang[control.Name];
				ComboBox list = control as ComboBox;
				if (list != null)
				{
					// Items are rebuilt from the keys kept in Tag while the selected index is
					// kept, since positions are the same in every language.
					int index = list.SelectedIndex;
					list.Items.Clear();
					foreach (string key in (string[])list.Tag) list.Items.Add(lang[key]);
					list.SelectedIndex = index;
				}
				// This recursion reaches controls inside tabs and group boxes.
				applyLang(control.Controls);
			}
		}

		//Subfolders load when a folder opens; Network lists its computers, a computer its shares
		private void expand(object sender, TreeViewCancelEventArgs e)
		{
			TreeNode node = e.Node;
			// Only a node whose sole child is the blank placeholder gets filled, so each node
			// loads once. An empty folder then stays with no children.
			if (node.Nodes.Count != 1 || node.Nodes[0].Text != "") return;
			node.Nodes.Clear();
			if (node.Name == "specialFolderNetwork")
			{
				// Computer nodes get a placeholder but no Tag, which sends their next expansion to
				// the share branch.
				foreach (string computer in network.getNetworkComputers()) node.Nodes.Add(computer).Nodes.Add("");
			}
			else if (node.Tag == null)
			{
				// A null share list leaves the computer with no children.
				foreach (string share in network.getFirstFolderUnc(node.Text, true) ?? new List<string>())
				{
					// Shares are tagged as \\computer\share, so ticking and expanding them works
					// like any folder.
					addNode(node.Nodes, @"\\" + node.Text + @"\" + share, share);
				}
			}
			else
			{
				foreach (string dir in listing.filesDirList((string)node.Tag, true)) addNode(node.Nodes, dir, listing.dirName(dir));
			}
		}
		private TreeNode addNode(TreeNodeCollection nodes, string path, string text)
		{
			TreeNode node = nodes.Add(text);
			node.Tag = path;
			// The blank child only makes the expander show; expand replaces it with real
			// subfolders.
			node.Nodes.Add("");
			return node;
		}

		//Adds or removes the folder context-menu entry that starts this program
		private static void rightClick(bool add)
		{
			// The key sits under HKEY_CURRENT_USER, so it affects only the current user, and its
			// name comes from the current language's softName.
			string key = @"Software\Classes\Directory\shell\" + lang["softName"];
			set.appRightClick = add;
			if (!add)
			{
				// Passing false means a missing key is not an error.
				Registry.CurrentUser.DeleteSubKeyTree(key, false);
				return;
			}
			using (RegistryKey entry = Registry.CurrentUser.CreateSubKey(key))
			{
				entry.SetValue("", lang["rightClick"]);
			}
			using (RegistryKey command = Registry.CurrentUser.CreateSubKey(key + @"\command"))
			{
				// Explorer replaces %1 with the clicked folder, which Main then reads as args[0].
				command.SetValue("", "\"" + typeof(main).Assembly.Location + "\" \"%1\"");
			}
		}

		//Office's major version, e.g. 16 for "Word.Application.16"; 0 when Office is absent
		private static int officeVersion()
		{
			using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(@"Word.Application\CurVer"))
			{
				string name = key == null ? null : key.GetValue("") as string;
				// The text after the last dot is parsed; int.Parse throws FormatException if that
				// part is not a number.
				return name == null ? 0 : int.Parse(name.Substring(name.LastIndexOf('.') + 1));
			}
		}

		//Control builders
		private T add<T>(Control parent, string name, int x, int y, int width = 0) where T : Control, new()
		{
			T control = new T { Name = name, Location = new Point(x, y) };
			// A width of 0 means the control sizes itself to its content.
			if (width > 0) control.Width = width;
			else control.AutoSize = true;
			parent.Controls.Add(control);
			return control;
		}
		private GroupBox group(Control parent, string name, int y, int width, int height)
		{
			GroupBox box = add<GroupBox>(parent, name, 5, y, width);
			box.Height = height;
			return box;
		}
		private void check<T>(Control parent, string name, int x, int y, Func<bool> get, Action<bool> put) where T : ButtonBase, new()
		{
			T button = add<T>(parent, name, x, y);
			CheckBox box = button as CheckBox;
			RadioButton radio = button as RadioButton;
			// Each check control registers one loader and one saver. Any control that is not a
			// CheckBox is treated as a RadioButton.
			loaders.Add(() => { if (box != null) box.Checked = get(); else radio.Checked = get(); });
			savers.Add(() => put(box != null ? box.Checked : radio.Checked));
		}
		private TextBox text(Control parent, int x, int y, int width, Func<string> get, Action<string> put)
		{
			TextBox field = add<TextBox>(parent, "", x, y, width);
			loaders.Add(() => field.Text = get());
			savers.Add(() => put(field.Text));
			return field;
		}
		private void combo(Control parent, int x, int y, int width, string[] keys, Func<int> get, Action<int> put)
		{
			ComboBox list = add<ComboBox>(parent, "", x, y, width);
			list.DropDownStyle = ComboBoxStyle.DropDownList;
			list.Tag = keys;
			foreach (string key in keys) list.Items.Add(lang[key]);
			// Setting an index of -1 clears the selection; an index below -1 or past the last item
			// throws ArgumentOutOfRangeException.
			loaders.Add(() => list.SelectedIndex = get());
			savers.Add(() => put(list.SelectedIndex));
		}
		private ToolStripMenuItem menu(ToolStripMenuItem parent, string name, EventHandler click)
		{
			ToolStripMenuItem item = new ToolStripMenuItem { Name = name };
			item.Click += click;
			parent.DropDownItems.Add(item);
			return item;
		}
		private void menuCheck(ToolStripMenuItem parent, string name, Func<bool> get, Action<bool> put)
		{
			ToolStripMenuItem item = null;
			// item is assigned before any click can run, so the lambda sees it. Each click flips
			// the check mark and stores the new value through put.
			item = menu(parent, name, (s, e) => put(item.Checked = !item.Checked));
			loaders.Add(() => item.Checked = get());
		}
	}
}
