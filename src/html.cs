/*
 * Builds the HTML listing of the ticked folders by walking each one recursively into a single
 * StringBuilder, counting folders, files and total bytes on the way. The head and header are
 * inserted afterwards, since they show those counts. The page is then written as a zip, beside an
 * assets folder, or alone when assets load online. All state is static and reset by init, so
 * writeHTML must call init before htmlList and htmlStart only after the walk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace LUD
{
  class html
  {
    /*Variables*/
    static StringBuilder buildHTML;
    /// <summary>
    /// Holds the same Hashtable instance as main.lang. setLanguage refills that table in place, so
    /// this reference still sees the new captions after a language change.
    /// </summary>
    static Hashtable lang = main.lang;
    /// <summary>
    /// True unless exactly one folder is ticked; the tree then gets a common root entry with each
    /// ticked folder under it.
    /// </summary>
    static bool multiSelect;
    static int nbDir, nbFiles;
    static long sizeTotal;
    /// <summary>
    /// src prefixes every asset URL. root is the folder cut from the front of each tooltip path,
    /// and it moves to each ticked folder in multi-select.
    /// </summary>
    static string src, root;

    /*Initialise*/
    static void init(string assets)
    {
      buildHTML = new StringBuilder();
      multiSelect = main.checkList.Count != 1;
      nbDir = 0; nbFiles = 0; sizeTotal = 0;
      src = assets;
    }

    static string encode(object text)
    {
      return WebUtility.HtmlEncode(Convert.ToString(text));
    }

    static string date(DateTime date)
    {
      // The user format is spliced into a composite format: "dd/MM/yyyy" gives "{0:dd/MM/yyyy}".
      // Month and day names follow the thread culture that applyLang sets.
      return String.Format("{0:" + main.set.formatDate + "}", date);
    }

    /*Page head and header: name, counts and total size*/
    static string htmlStart()
    {
      // With one ticked folder the title and header use that folder's own name; otherwise they use
      // a generic label.
      string name = !multiSelect ? lang["listDirInfoName"] + listing.dirName(main.checkList[0]) : (string)lang["listDirInfoName2"];
      return "<!DOCTYPE html>\r\n<html lang=\"" + lang["listHtmlLang"] + "\">\r\n<head>\r\n<meta charset=\"utf-8\">\r\n" +
             "<title>" + encode(lang["softName"] + " - " + name) + "</title>\r\n" +
             "<link rel=\"stylesheet\" href=\"" + src + "/style.css\">\r\n" +
             "<link rel=\"stylesheet\" media=\"print\" href=\"" + src + "/print.css\">\r\n" +
             "<link rel=\"stylesheet\" href=\"" + src + "/fonts/material-icons.css\">\r\n" +
             "<script src=\"" + src + "/javascript.js\"></script>\r\n</head>\r\n<body>\r\n" +
             "<div id=\"header\">\r\n<h1>" + encode(lang["softName"] + " " + main.version + " - " + lang["listProgramBy"]) + "</h1>\r\n" +
             "<p><a href=\"" + lang["linkUrl"] + "\">" + encode(lang["listHome"]) + "</a></p>\r\n" +
             "<p>" + encode(name) + "</p>\r\n" +
             ((main.set.filesSize && !main.set.dir) ? "<p>" + listing.fileSize(sizeTotal) + "</p>\r\n" : "") +
             "<p>" + nbDir + " " + (nbDir > 1 ? lang["listNbFolders"] : lang["listNbFolder"]) + " - " +
             nbFiles + " " + (nbFiles > 1 ? lang["listNbFiles"] : lang["listNbFile"]) + "</p>\r\n</div>\r\n" +
             "<p><a id=\"expandAll\" class=\"material-icons\" title=\"" + encode(lang["listTitleExpandAll"]) + "\" onclick=\"expandAll()\">unfold_more</a></p>\r\n" +
             "<ul id=\"list\">";
    }

    /*Icon and name of an item, titled with its relative path, linked with "Clickable links"*/
    static string item(string path, string name, string img)
    {
      // The tooltip path is relative to root. For root C:\Data and path C:\Data\Docs\a.txt,
      // Substring leaves \Docs\a.txt and TrimStart gives Docs\a.txt; root itself gives an empty
      // path.
      string title = lang["listToolTipPath"] + " " + path.Substring(root.Length).TrimStart('\\', '/');
      // AbsoluteUri turns a local or UNC path into a file: URL with spaces and similar characters
      // percent-escaped.
      string text = main.set.incLinkPath ? "<a href=\"" + new Uri(path).AbsoluteUri + "\">" + encode(name) + "</a>" : encode(name);
      return "<img src=\"" + src + "/img/" + img + "\" alt=\"\"> <span title=\"" + encode(title) + "\">" + text + "</span>";
    }

    /*A folder with its toggle*/
    static string folder(string path, string name)
    {
      return "<img class=\"dep\" src=\"" + src + "/img/depOn.gif\" alt=\"\" onclick=\"toggle(this)\">" + item(path, name, "dirOpen.gif");
    }

    /*Folder details: empty or number of elements, creation date*/
    static string dirInfo(string path, bool empty, bool count)
    {
      string info = "";
      if (empty)
      {
        info = " - " + lang["listEmpty"];
      }
      else if (main.set.nbElms && count)
      {
        // The counts read the folder again. A failure such as denied access drops only the counts,
        // and the creation date below is still added.
        try
        {
          int nbDirs = listing.nbFilesDir(path, true);
          int nbFs = listing.nbFilesDir(path, false);

          // Files are counted only when files are listed. For 2 folders and 0 files this gives " -
          // 2 folders, 0 file" (with the language's words). In folders-only mode, a zero folder
          // count shows nothing.
          if (!main.set.dir && (nbDirs + nbFs) != 0)
          {
            info = " - " + nbDirs + " " + (nbDirs > 1 ? lang["listNbFolders"] : lang["listNbFolder"]) + ", " +
                   nbFs + " " + (nbFs > 1 ? lang["listNbFiles"] : lang["listNbFile"]);
          }
          else if (nbDirs != 0)
          {
            info = " - " + nbDirs + " " + (nbDirs > 1 ? lang["listNbFolders"] : lang["listNbFolder"]);
          }
        }
        catch (Exception) { }
      }
      if (main.set.dirDateCreate)
      {
        info += " - " + lang["listTxtCreate"] + " " + date(new DirectoryInfo(path).CreationTime);
      }
      // The whole info string is encoded at once; an empty string emits no span.
      return info == "" ? "" : " <span class=\"info\">" + encode(info) + "</span>";
    }

    /*List all files and folders*/
    static void htmlListing(string path, bool firstPath)
    {
      // Subfolders are read even in files-only mode, so the emptiness test below still counts
      // them.
      List<string> dirlist = listing.filesDirList(path, true);
      /* Option "Files only" ? */
      List<string> filelist;
      if (main.set.files && main.set.subDir)
      {
        // filelist aliases the shared listing.listFilesOnly, so that list is cleared first. In
        // this mode the folder loop is skipped, which means no nested call clears it while it is
        // still being read.
        listing.listFilesOnly.Clear();
        listing.filesOnlyAll(path);
        filelist = listing.listFilesOnly;
      }
      else
      {
        filelist = listing.filesDirList(path, false);
      }
      // The top folder gets no details. A nested folder's info span lands right after the folder
      // name that the caller has just appended.
      if (!firstPath)
      {
        buildHTML.Append(dirInfo(path, dirlist.Count + filelist.Count == 0, true));
      }
      buildHTML.Append("\r\n<ul>");
      /* Only files */
      if (!main.set.files)
      {
        foreach (string dirpath in listing.orderBy(dirlist, true))
        {
          nbDir++;
          buildHTML.Append("\r\n<li class=\"dir\">");
          // With subfolders on, a folder gets a toggle and recurses. Otherwise it shows flat with
          // the closed icon and only its creation date, because count is false.
          if (main.set.subDir)
          {
            buildHTML.Append(folder(dirpath, listing.dirName(dirpath)));
            htmlListing(dirpath, false);
          }
          else
          {
            buildHTML.Append(item(dirpath, listing.dirName(dirpath), "dir.gif") + dirInfo(dirpath, false, false));
          }
          buildHTML.Append("</li>");
        }
      }
      /* Only folders */
      if (!main.set.dir)
      {
        foreach (string filepath in listing.orderBy(filelist, false))
        {
          string filename = listing.dirName(filepath);
          /* Not display LUD in the list */
          if (filename == main.exeName) continue;
          nbFiles++;
          List<string> details = new List<string>();
          try
          {
            FileInfo fi = new FileInfo(filepath);
            // The total grows before the option checks, so it counts every listed file even when
            // per-file sizes are hidden. A FileInfo failure can leave details partly filled.
            sizeTotal += fi.Length;
            if (main.set.filesSize) details.Add(listing.fileSize(fi.Length));
            if (main.set.filesDateCreate) details.Add(lang["listTxtCreate"] + " " + date(fi.CreationTime));
            if (main.set.filesDateEdit) details.Add(lang["listTxtEdit"] + " " + date(fi.LastWriteTime));
          }
          catch (Exception) { }
          /* Option File delete extension */
          if (main.set.deleteExt)
          {
            // Only the last extension goes: "a.tar.gz" becomes "a.tar", and a name like ".profile"
            // becomes empty.
            filename = Regex.Replace(filename, @"\.[^.]+$", "");
          }
          buildHTML.Append("\r\n<li class=\"file\">" + item(filepath, filename, "file.gif") +
                           (details.Count == 0 ? "" : " <span class=\"info\">- " + encode(string.Join(" - ", details)) + "</span>") + "</li>");
        }
      }
      buildHTML.Append("</ul>");
    }

    /*One folder, or a root holding each of several folders*/
    static void htmlList(List<string> path)
    {
      // root starts at the first ticked path and, in multi-select, is moved to each folder in
      // turn.
      root = path[0];
      buildHTML.Append("\r\n<li class=\"dir\">" + (!multiSelect ? item(root, listing.dirName(root), "currentDir.gif") :
                       "<img src=\"" + src + "/img/currentDir.gif\" alt=\"\"> " + encode(lang["listDirInfoName2"])));
      if (!multiSelect)
      {
        htmlListing(root, true);
      }
      else
      {
        buildHTML.Append("\r\n<ul>");
        // Each ticked folder is sorted like a folder and counts once in the header's folder total.
        foreach (string dirpath in listing.orderBy(path, true))
        {
          nbDir++;
          root = dirpath;
          buildHTML.Append("\r\n<li class=\"dir\">" + folder(dirpath, listing.dirName(dirpath)));
          htmlListing(dirpath, false);
          buildHTML.Append("</li>");
        }
        buildHTML.Append("</ul>");
      }
      // Closes the root entry and the outer list that htmlStart opens.
      buildHTML.Append("</li>\r\n</ul>\r\n<p><a id=\"top\" href=\"#header\" title=\"" + encode(lang["listTitleTop"]) + "\"><img src=\"" + src + "/img/top.gif\" alt=\"\"></a></p>\r\n</body>\r\n</html>\r\n");
    }

    public static void writeHTML()
    {
      // Only a trailing lowercase .htm or .html is removed. For C:\out\list.html, pathNoExt is
      // C:\out\list (11 characters), filename is list, fileHTML is Substring(7) = list.html and
      // pathDir is C:\out\.
      string pathNoExt = Regex.Replace(main.pathFileOut, @"\.(?:html?)$", "");
      string filename = listing.dirName(pathNoExt);
      string fileHTML = main.pathFileOut.Substring(pathNoExt.Length - filename.Length);
      string pathDir = pathNoExt.Substring(0, pathNoExt.Length - filename.Length);

      // Asset URLs point either at the online site or at the assets folder name, escaped so that
      // spaces and similar characters survive in href.
      init(main.set.sourceOnline ? (string)lang["linkUrl"] : Uri.EscapeDataString(filename + "_files"));
      htmlList(main.checkList);
      // The head is inserted last because it shows the counts and total that the walk has just
      // computed.
      buildHTML.Insert(0, htmlStart());
      /* Option Zip list: the page and its assets */
      if (main.set.zipList)
      {
        // Zip mode writes only the archive and returns, so no loose page or assets folder is made.
        listing.createZip(filename, fileHTML, pathDir, buildHTML.ToString());
        return;
      }
      /* Assets folder beside the page */
      if (!main.set.sourceOnline)
      {
        // CreateDirectory does not fail if the folder already exists.
        DirectoryInfo assets = Directory.CreateDirectory(pathNoExt + "_files");
        assets.CreateSubdirectory("img");
        listing.copyDirHtml(pathNoExt + "_files");
        if (main.set.sourceHiddenFolder)
        {
          // Hiding is applied after the copy and only to the assets folder, not to the page.
          assets.Attributes |= FileAttributes.Hidden;
        }
      }
      // UTF-8 matches the meta charset declared in the head.
      File.WriteAllText(main.pathFileOut, buildHTML.ToString(), Encoding.UTF8);
    }
  }
}
