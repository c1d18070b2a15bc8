/*
 * Writes a plain-text tree of the selected folders and their files. It uses main.checkList for the
 * folders and main.set for the options, and either saves it as a UTF-8 file or passes it to a zip
 * step. writeTXT first resets the shared static state with init. txtList then handles each root
 * folder, and txtListing recurses into subfolders, appending lines to one StringBuilder. While
 * walking, they increment the folder, file and size totals and track indentation depth. Only after
 * the walk does txtStart build the header from those totals, and it is inserted at the front. That
 * order is why the header can report counts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace LUD
{
  class TextExporter
  {
    /*Variables*/
    static StringBuilder buildTXT;
    /// <summary>
    /// Set once when the type is first used. If main.lang is later reassigned, this field keeps
    /// pointing at the earlier table.
    /// </summary>
    static Hashtable lang = main.lang;
    /// <summary>
    /// True for zero or several selected folders. The header then shows the multiple-list label
    /// instead of reading checkList[0].
    /// </summary>
    static bool multiSelect;
    /// <summary>
    /// Incremented during traversal and read by txtStart. The values are only meaningful after a
    /// full listing run.
    /// </summary>
    static int nbDir, nbFiles;
    /// <summary>
    /// Adds up only the lengths of files handled in the detailed branch, which runs when size or a
    /// file date is shown.
    /// </summary>
    static long sizeTotal;
    /// <summary>
    /// Depth of the current level, 1 at the top. Each extra level indents by 5 more characters.
    /// </summary>
    static int indent;

    /*Initialise*/
    static void init()
    {
      // Static state survives between exports, so every run must start from an empty builder and
      // zeroed counters.
      buildTXT = new StringBuilder();
      multiSelect = main.checkList.Count != 1;
      nbDir = 0; nbFiles = 0; sizeTotal = 0;
      indent = 1;
    }

    /*Start build*/
    static string txtStart()
    {
      string space = " ";
      // Builds the header. The total-size line appears only when sizes are shown and the list
      // isn't folders-only. The singular word is used for any count up to 1, so a count of 0 reads
      // "0 folder".
      return lang["softName"] + space +
                      main.version + " - " +
                      lang["listProgramBy"] + "\r\n" +
                      lang["listHome2"] + space +
                      lang["linkUrl"] + "\r\n\r\n" +
                      "#############################################\r\n# " +
                      (!multiSelect ? lang["listDirInfoName"] + listing.dirName(main.checkList[0]) :
                       lang["listDirInfoName2"]) + "\r\n" +
                      ((main.set.filesSize && !main.set.dir) ? "# " + listing.fileSize(sizeTotal) + "\r\n" : "") +
                      "# " + nbDir + (nbDir > 1 ? space + lang["listNbFolders"] : space + lang["listNbFolder"]) +
                      "\r\n# " + nbFiles + (nbFiles > 1 ? space + lang["listNbFiles"] : space + lang["listNbFile"]) +
                      "\r\n#############################################\r\n";
    }

    /*List all files and folders*/
    static void txtListing(string path, bool firstPath)
    {
      /* Variables */
      string dirDate = "";
      // The boolean chooses folders (true) or files (false), matching how dirlist and filelist are
      // used below.
      List<string> dirlist = listing.filesDirList(path, true);
      /* Option "Files only" ? */
      List<string> filelist;
      // In files-only mode with subfolders, every file under path is gathered into
      // listing.listFilesOnly. That list is a shared static, so it is cleared before being filled.
      if (main.set.files && main.set.subDir)
      {
        listing.listFilesOnly.Clear();
        listing.filesOnlyAll(path);
        filelist = listing.listFilesOnly;
      }
      else
      {
        filelist = listing.filesDirList(path, false);
      }
      /* Options folders date create */
      if (main.set.dirDateCreate)
      {
        DirectoryInfo di = new DirectoryInfo(path);
        DateTime crDate = di.CreationTime;

        // The user's date format is placed inside a composite format string. With format "yyyy",
        // for example, the pattern becomes "{0:yyyy}".
        dirDate = " - " + lang["listTxtCreate"] + " " + String.Format("{0:" + 
            main.set.formatDate + "}", crDate);
      }
      /* Option "empty folders" */
      if (dirlist.Count + filelist.Count == 0 && !firstPath)
      {
        buildTXT.Append(" - " + lang["listEmpty"]  + dirDate);
        return;
      }
      /* Option "Number of elements" */
      else if (main.set.nbElms && !firstPath)
      {
        // Any exception while counting is swallowed, so that folder's count suffix, and the date
        // carried with it, is left out.
        try
        {
          int nbDirs = listing.nbFilesDir(path, true);
          int nbFs = listing.nbFilesDir(path, false);

          // When files are listed, both counts are shown, for example 1 and 3 giving " - 1 folder,
          // 3 files". Otherwise only a non-zero folder count is shown.
          if (!main.set.dir && (nbDirs + nbFs) != 0)
          {
            buildTXT.Append(" - " + nbDirs + (nbDirs > 1 ? " " + lang["listNbFolders"] + ", " : " " + lang["listNbFolder"] + ", ") +
                                    nbFs + (nbFs > 1 ? " " + lang["listNbFiles"] : " " + lang["listNbFile"]) + dirDate);
          }
          else if(nbDirs != 0)
          {
            buildTXT.Append(" - " + nbDirs + (nbDirs > 1 ? " " + lang["listNbFolders"] : " " + lang["listNbFolder"]) + dirDate);
          }
        }
        catch (Exception) { }
      }
      else if (!firstPath)
      {
        buildTXT.Append(dirDate);
      }
      /* Only files */
      if (!main.set.files)
      {
        // Skipped in files-only mode. Folders are sorted by listing.orderBy before being printed.
        foreach (string dirpath in listing.orderBy(dirlist, true))
        {
          nbDir++;
          /* Folder name */
          buildTXT.Append("\r\n");
          // Takes the text after the last slash or backslash as the folder name.
          string dirname = dirpath.Substring(dirpath.LastIndexOfAny(@"\/".ToCharArray()) + 1);
          string subDirPath = path + "\\" + dirname;

          if (indent == 1) {
            buildTXT.Append(   "|----[" + dirname + "]");
          } else {
            // Builds padding for deeper levels: indent 2 gives "|" plus 4 spaces plus
            // "|----[name]", and indent 3 gives 9 spaces.
            buildTXT.Append(   "|" + String.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + "|----[" + dirname + "]");
          }
          /* Option : Folder date create */
          if (main.set.dirDateCreate && !main.set.subDir)
          {
            DirectoryInfo di = new DirectoryInfo(subDirPath);
            DateTime crDate = di.CreationTime;

            buildTXT.Append(" - " + lang["listTxtCreate"] + " " + String.Format("{0:" + 
                    main.set.formatDate + "}", crDate));
          }
          /* Recursivity */
          if (main.set.subDir)
          {
            // Depth is raised for the child call and must be lowered afterwards, or every later
            // line would be over-indented.
            indent++;
            txtListing(subDirPath, false);
            indent--;
          }
        }
      }
      /* Only folders */
      if (!main.set.dir)
      {
        /* Not display LUD in the list */
        /* Files */
        foreach (string filepath in listing.orderBy(filelist, false))
        {
          string filename = filepath.Substring(filepath.LastIndexOfAny(@"\/".ToCharArray()) + 1);
          // The program's own executable is skipped before nbFiles is incremented, so it is
          // neither printed nor counted.
          if (filename == main.exeName) continue;
          /* Build */
          nbFiles++;
          buildTXT.Append("\r\n");
          if (main.set.filesSize || main.set.filesDateCreate || main.set.filesDateEdit)
          {
            // Marks where this line begins. If reading file details fails, the partial line is cut
            // off and replaced with the bare name.
            int lineStart = buildTXT.Length;
            try
            {
              FileInfo fi;
              // The recursive file list already holds full paths. The direct listing is rebuilt
              // from path plus name.
              if (main.set.files && main.set.subDir)
                fi = new FileInfo(filepath);
              else
                fi = new FileInfo(path + "\\" + filename);

              sizeTotal += fi.Length;
              DateTime crDate = fi.CreationTime;

              /* Option File delete extension */
              if (main.set.deleteExt)
              {
                // Removes only the last extension: "report.final.pdf" becomes "report.final", and
                // a name with no dot is unchanged.
                filename = Regex.Replace(filename, @"\.[^.]+$", "");
              }
              if (indent == 1) {
                buildTXT.Append(   "|----" + filename + " - ");
              } else {
                buildTXT.Append(   "|" + String.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + "|----" + filename + " - ");
              }
              /* Option File size */
              if (main.set.filesSize) {
                buildTXT.Append(listing.fileSize(fi.Length));
              }
              /* Option date gestion */
              if (main.set.filesSize) {
                // The separator after the size is added only when a date follows it. With all
                // three options on, a line looks like "|----a.txt - <size> - Create : ... - Last
                // write : ...".
                if (main.set.filesDateCreate || main.set.filesDateEdit)
                  buildTXT.Append(" - ");
              }
              if (main.set.filesDateCreate) {
                buildTXT.Append(lang["listTxtCreate"] + " " + String.Format("{0:" + 
                        main.set.formatDate + "}", fi.CreationTime));
              }
              if (main.set.filesDateCreate && main.set.filesDateEdit) {
                buildTXT.Append(" - ");
              } if (main.set.filesDateEdit) {
                buildTXT.Append(lang["listTxtEdit"] + " " + String.Format("{0:" + 
                        main.set.formatDate + "}", fi.LastWriteTime));
              }
            }
            catch (Exception) {
              buildTXT.Length = lineStart;
              if (indent == 1) {
                buildTXT.Append(   "|----" + filename);
              } else {
                buildTXT.Append(   "|" + String.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + "|----" + filename);
              }
            }
            // Prevents the plain-name code below from adding a second entry for the same file.
            continue; // DON'T insert in "if" the next "if"
          }
          /* Option File delete extension */
          if (main.set.deleteExt)
          {
            filename = Regex.Replace(filename, @"\.[^.]+$", "");
          }
          if (indent == 1) {
            buildTXT.Append(   "|----" + filename);
          } else {
            buildTXT.Append(   "|" + String.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + "|----" + filename);
          }
        }
      }
    }

    /// <summary>
    /// For a single root, its contents are listed directly at the top level. For several roots,
    /// each gets a "|----[name]" line with its stats, and its contents are indented one level.
    /// </summary>
    static void txtList(List<string> path)
    {
      /* Build */
      int numFolder = path.Count();
      foreach (string dirpath in listing.orderBy(path, true))
      {
        buildTXT.Append("\r\n");
        if (numFolder == 1)
        {
          txtListing(dirpath, true);
        }
        else
        {
          /* Variables */
          string dirDate = "";
          List<string> dirlist = listing.filesDirList(dirpath, true);
          // Here files are read non-recursively even in files-only mode, so the emptiness test
          // looks at direct children.
          List<string> filelist = listing.filesDirList(dirpath, false);
          /* Options folders date create */
          if (main.set.dirDateCreate)
          {
            DirectoryInfo di = new DirectoryInfo(dirpath);
            DateTime crDate = di.CreationTime;

            dirDate = " - " + lang["listTxtCreate"] + " " + String.Format("{0:" + 
                main.set.formatDate + "}", crDate);
          }
          /* Folder */
          nbDir++;
          buildTXT.Append("|----[" + listing.dirName(dirpath) + "]");
          /* Option "empty folders" */
          if (dirlist.Count + filelist.Count == 0)
          {
            // Unlike txtListing, this does not return, so the count or date suffix can still
            // follow "Empty".
            buildTXT.Append(" - " + lang["listEmpty"]);
          }
          /* Option "Number of elements" */
          if (main.set.nbElms)
          {
            try
            {
              int nbDirs = listing.nbFilesDir(dirpath, true);
              int nbFs = listing.nbFilesDir(dirpath, false);

              if (!main.set.dir && (nbDirs + nbFs) != 0)
              {
                buildTXT.Append(" - " + nbDirs + (nbDirs > 1 ? " " + lang["listNbFolders"] + ", " : " " + lang["listNbFolder"] + ", ") +
                                        nbFs + (nbFs > 1 ? " " + lang["listNbFiles"] : " " + lang["listNbFile"]) + dirDate);
              }
              else if(nbDirs != 0)
              {
                buildTXT.Append(" - " + nbDirs + (nbDirs > 1 ? " " + lang["listNbFolders"] : " " + lang["listNbFolder"]) + dirDate);
              }
            }
            catch (Exception) { }
          }
          else {
            buildTXT.Append(dirDate);
          }
          /* Contain list of all folder */
          indent++;
          // firstPath is true, so txtListing adds no suffix of its own. The stats were already
          // written on the line above.
          txtListing(dirpath, true);
          indent--;
        }
      }
    }

    public static void writeTXT()
    {
      init();
      txtList(main.checkList);
      // Inserted at position 0 only now, because the counts and total size are known only after
      // the walk.
      buildTXT.Insert(0, txtStart());
      /* Option Zip list */
      if (main.set.zipList)
      {
        // Strips a trailing lowercase ".txt" to get the archive base name. "C:\out\List.txt" gives
        // "List", while "List.TXT" is left as is.
        string pathNoExt = Regex.Replace(main.pathFileOut, @"\.(?:txt)$", "");
        string filename = pathNoExt.Substring(pathNoExt.LastIndexOf("\\") + 1);
        string fileTXT = main.pathFileOut.Substring(main.pathFileOut.LastIndexOf("\\") + 1);
        // Removes the file name from the full path, leaving the folder with its trailing
        // backslash, for example "C:\out\".
        string pathDir = Regex.Replace(main.pathFileOut, Regex.Escape(fileTXT), "");

        listing.createZip(filename, fileTXT, pathDir, buildTXT.ToString());
      }
      /* Write list */
      else
      {
        // save encode in UTF8
        using (StreamWriter outfile = new StreamWriter(main.pathFileOut, false, System.Text.Encoding.UTF8))
        {
          outfile.Write(buildTXT);
        }
      }
    }
  }
}
