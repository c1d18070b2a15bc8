/*
 * Builds an Excel workbook listing folders and files, then saves it or zips it. writeXLS starts
 * Excel and resets the shared state with init. header then picks the column letters, and xlsList
 * walks the chosen root paths. xlsList calls xlsListing, which recurses through subfolders. All of
 * these methods write into one static worksheet, using a shared row cursor and indent depth. The
 * settings in main.set decide which columns exist and whether files, folders or both are listed.
 * Excel is quit and its COM objects are released even when listing or saving throws.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace LUD
{
    class xls
    {
        /// <summary>
        /// Shared reference to the language table from main; every label and header text is looked
        /// up here by key.
        /// </summary>
        private static Hashtable lang = main.lang;
        /// <summary>
        /// Worksheet that every method writes into; it is assigned in writeXLS before header runs
        /// and released in its finally block.
        /// </summary>
        private static _Worksheet workSheet;
        /// <summary>
        /// Running counts of listed folders and files; they are static, so init must reset them
        /// before each workbook.
        /// </summary>
        private static int nbDir, nbFiles;
        /// <summary>
        /// Sum of file lengths in bytes, added to only when size or date options make xlsListing
        /// open a FileInfo.
        /// </summary>
        private static long sizeTotal;
        /// <summary>
        /// Tree depth, where 1 is the top level; the name column is padded with spaces when the
        /// depth is above 1.
        /// </summary>
        private static int indent;
        /// <summary>
        /// Last row written. Row 1 is the header, and each folder or file pre-increments this
        /// before writing, so the first entry lands on row 2.
        /// </summary>
        private static int iCell;

        /// <summary>
        /// Pool for the optional columns after A and B. With at most four optional columns plus the
        /// path column, the highest index used is 4 ("G").
        /// </summary>
        private static string[] letters = { "C", "D", "E", "F", "G" };
        /// <summary>
        /// Column letters chosen by header. Listing code reads each one only when the matching
        /// setting is on, which is also when header assigned it.
        /// </summary>
        private static string letterSize, letterDateEdit, letterDateCreate, letterNbFiles, letterPath;
        
        /// <summary>
        /// Resets every static counter, so a second call to writeXLS in the same process starts
        /// from an empty state.
        /// </summary>
        private static void init()
        {
            // Reset compteurs
            nbDir = 0;
            // Clearing both counts here keeps totals from a previous listing from carrying over.
            nbFiles = 0;
            sizeTotal = 0;
            // Indentation arborescence
            indent = 1;
            // Début des cellules
            iCell = 1;
        }
        
        // Entêtes colonnes
        private static void header()
        {
            // The sheet is named from the software name, version and author label, not from the
            // output file.
            workSheet.Name = lang["softName"] + " " + main.version + " - " + lang["labelAboutShortAuthor"];
            
            workSheet.Cells[1, "A"] = lang["listXlsCellTree"];
            workSheet.Cells[1, "B"] = lang["listXlsCellType"];
            
            // Optional columns take letters in a fixed order: size, edit date, creation date,
            // element count. For example, with only filesSize and nbElms on, size is C, the count
            // is D and the path is E.
            int nbIterLetter = 0;
            if (main.set.filesSize)
            {
                letterSize = letters[nbIterLetter];
                workSheet.Cells[1, letterSize] = lang["listXlsCellSize"];
                nbIterLetter++;
            }
            if (main.set.filesDateEdit)
            {
                letterDateEdit = letters[nbIterLetter];
                workSheet.Cells[1, letterDateEdit] = lang["listXlsCellDateEdit"];
                workSheet.Range[letterDateEdit + ":" + letterDateEdit].EntireColumn.ColumnWidth = 20;
                nbIterLetter++;
            }
            // One creation-date column is shared by folder dates and file dates, so either option
            // creates it.
            if (main.set.dirDateCreate || main.set.filesDateCreate)
            {
                letterDateCreate = letters[nbIterLetter];
                workSheet.Cells[1, letterDateCreate] = lang["listXlsCellDateCreate"];
                workSheet.Range[letterDateCreate + ":" + letterDateCreate].EntireColumn.ColumnWidth = 20;
                nbIterLetter++;
            }
            if (main.set.nbElms)
            {
                letterNbFiles = letters[nbIterLetter];
                workSheet.Cells[1, letterNbFiles] = lang["listXlsCellNbElms"];
                workSheet.Range[letterNbFiles + ":" + letterNbFiles].EntireColumn.ColumnWidth = 20;
                nbIterLetter++;
            }
            // The path column always comes right after the last optional column, so it is C when
            // no option is on.
            letterPath = letters[nbIterLetter];
            workSheet.Cells[1, letterPath] = lang["listXlsCellPath"];
            
            // Fixed widths: 60 for the tree column and 200 for the path column.
            workSheet.Range["A:A"].EntireColumn.ColumnWidth = 60;
            workSheet.Range[letterPath + ":" + letterPath].EntireColumn.ColumnWidth = 200;
            
            // The "@" text format makes Excel keep names and types as typed strings, instead of
            // turning values such as "0012" into numbers.
            workSheet.Range["A:A"].EntireColumn.Cells.NumberFormat = "@";
            workSheet.Range["B:B"].EntireColumn.Cells.NumberFormat = "@";
            
            // The header styling covers row 1 from A through the path column.
            workSheet.Range["A1:" + letters[nbIterLetter] + "1"].Cells.Font.Size = 12;
            workSheet.Range["A1:" + letters[nbIterLetter] + "1"].Cells.Font.Bold = true;
        }

        // Listage normal chemin à analyser simple ou multiple
        private static void xlsListing(string path, bool firstPath)
        {
            // Takes the subfolders of path, using the true flag of filesDirList.
            List<string> pathDirList = listing.filesDirList(path, true);
            List<string> pathFilesList;
            
            // On liste tous les fichiers du dossier courant, si fonction activée, et si filtres ok
            if (main.set.files && main.set.subDir)
            {
                // On vide au préalable la liste globale des fichiers
                listing.listFilesOnly.Clear();
                listing.filesOnlyAll(path);
                pathFilesList = listing.listFilesOnly;
            }
            else
            {
                // Otherwise only the direct files of path are taken.
                pathFilesList = listing.filesDirList(path, false);
            }
            // On ajoute une ligne dédiée à la date si demandée
            if (main.set.dirDateCreate && !firstPath)
            {
                DirectoryInfo di = new DirectoryInfo(path);
                workSheet.Cells[iCell, letterDateCreate] = string.Format("{0:" + main.set.formatDate + "}", di.CreationTime);
            }
            // Si dossier vide on l'indique avec la fonction
            if (pathDirList.Count + pathFilesList.Count == 0 && main.set.nbElms && !firstPath)
            {
                workSheet.Cells[iCell, letterNbFiles] = lang["listEmpty"];
            }
            else
            {
                // On liste maintenant tous les sous-dossiers
                if (!main.set.files)
                {
                    // The folder rows are written only when files is off. When files is on, this
                    // pass writes no folder rows, and the file pass below lists the gathered files
                    // without a tree.
                    foreach (string pathDir in listing.orderBy(pathDirList, true))
                    {
                        nbDir++;
                        iCell++;
                        // Takes the text after the last slash or backslash; for example "C:\a\b"
                        // gives "b". A path with no separator gives -1 + 1 = 0, so the whole
                        // string is kept.
                        string displayDirName = pathDir.Substring(pathDir.LastIndexOfAny(@"\/".ToCharArray()) + 1);
                        string subDirPath = path + "\\" + displayDirName;
                        if (indent == 1)
                        {
                            workSheet.Cells[iCell, "A"] = "[" + displayDirName + "]";
                        }
                        else
                        {
                            // Padding is (indent - 1) * 5 - 1 spaces, so depth 2 gives 4 spaces
                            // and depth 3 gives 9.
                            workSheet.Cells[iCell, "A"] = string.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + "[" + displayDirName + "]";
                        }
                        workSheet.Cells[iCell, "B"] = lang["listNbFolder"];
                        // Date de création dossier
                        if (main.set.dirDateCreate && !main.set.subDir)
                        {
                            DirectoryInfo di = new DirectoryInfo(subDirPath);
                            workSheet.Cells[iCell, letterDateCreate] = string.Format("{0:" + main.set.formatDate + "}", di.CreationTime);
                        }
                        // Nb Elements dossier
                        if (main.set.nbElms)
                        {
                            try
                            {
                                // Counts the subfolder's direct folders and direct files. Any
                                // exception from this block is swallowed, and the count cell is
                                // left blank.
                                int nbFoldersSub = listing.nbFilesDir(subDirPath, true);
                                int nbFilesSub = listing.nbFilesDir(subDirPath, false);
                                if (!main.set.dir && (nbFoldersSub + nbFilesSub != 0))
                                {
                                    workSheet.Cells[iCell, letterNbFiles] = nbFoldersSub + ((nbFoldersSub > 1) ? " " + lang["listNbFolders"] + ", " : " " + lang["listNbFolder"] + ", ")
                                                          + nbFilesSub + ((nbFilesSub > 1) ? " " + lang["listNbFiles"] : " " + lang["listNbFile"]);
                                }
                                else
                                {
                                    // When only folders are listed, or the folder is empty, just a
                                    // non-zero folder count is written.
                                    if (nbFoldersSub != 0)
                                    {
                                        workSheet.Cells[iCell, letterNbFiles] = nbFoldersSub + ((nbFoldersSub > 1) ? " " + lang["listNbFolders"] : " " + lang["listNbFolder"]);
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // Chemins fichiers relatifs par rapport :\
                        if (!main.set.incLinkPath)
                        {
                            // The regex removes the backslash right after a drive letter, so
                            // "C:\x\y" becomes "C:x\y".
                            workSheet.Cells[iCell, letterPath] = Regex.Replace(pathDir, @"^([a-zA-Z]):\\", "$1:");
                        }
                        else
                        {
                            // Chemin vers le fichier avec lien
                            string pathFileStringLink = Regex.Replace(pathDir, @"^([a-zA-Z]):\\", "$1:");
                            // The cell shows the path as its text and tooltip and links to the
                            // same string.
                            workSheet.Hyperlinks.Add(workSheet.Range[letterPath + iCell], pathFileStringLink, Type.Missing, pathFileStringLink, pathFileStringLink);
                        }
                        // Si l'option de fouille des sous dossier est cochée alors on fait une fonction récursive en mettant en paramètre le dossier analysé et en incrémentant l'indentation
                        if (main.set.subDir)
                        {
                            // On indente l'arborescence
                            indent++;
                            // Recursion continues the same iCell, so the subfolder's contents take
                            // the rows right below its folder row. indent is restored afterwards,
                            // so the siblings keep their depth.
                            xlsListing(subDirPath, false);
                            // On indente d'un cran en arrière lorsqu'on revient à 0
                            indent--;
                        }
                    }
                }

                // Et on liste ensuite tous les fichiers du dossier courant si la fonction est activée
                if (!main.set.dir)
                {
                    // Tri ?
                    foreach (string pathFile in listing.orderBy(pathFilesList, false))
                    {
                        // The program's own executable, matched by name, is left out and is not
                        // counted.
                        string displayFileName = pathFile.Substring(pathFile.LastIndexOfAny(@"\/".ToCharArray()) + 1);
                        // On retire le fichier application des résultats
                        if (displayFileName != main.exeName)
                        {
                            nbFiles++;
                            iCell++;
                            // The type column holds the upper-cased extension: "a.tar.gz" gives
                            // "GZ". A name with no dot, or a name like ".bashrc" that has nothing
                            // before its only dot, does not match the regex, so the whole name is
                            // upper-cased.
                            workSheet.Cells[iCell, "B"] = Regex.Replace(displayFileName, @".+\.([^.]+)$", "$1").ToUpper();
                            if (main.set.filesSize || main.set.filesDateCreate || main.set.filesDateEdit)
                            {
                                // The file is opened only when size or a date is needed, so plain
                                // name listings never touch file metadata.
                                try
                                {
                                    FileInfo fi;
                                    // Chemin entier si récursif
                                    if (main.set.files && main.set.subDir)
                                    {
                                        fi = new FileInfo(pathFile);
                                    }
                                    else
                                    {
                                        fi = new FileInfo(path + "\\" + displayFileName);
                                    }
                                    // Reading Length can throw, for example for a missing file,
                                    // which sends the row to the catch block.
                                    sizeTotal = sizeTotal + fi.Length;
                                    // On supprime l'extension
                                    if (main.set.deleteExt)
                                    {
                                        // This only shortens the displayed name; the type column
                                        // and the FileInfo already use the full name.
                                        displayFileName = Regex.Replace(displayFileName, @"\.[^.]+$", "");
                                    }
                                    // Indentation arborescence
                                    if (indent == 1)
                                    {
                                        workSheet.Cells[iCell, "A"] = displayFileName;
                                    }
                                    else
                                    {
                                        workSheet.Cells[iCell, "A"] = String.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + displayFileName;
                                    }
                                    // Taille fichiers
                                    if (main.set.filesSize)
                                    {
                                        // The byte count is formatted by listing.fileSize.
                                        workSheet.Cells[iCell, letterSize] = listing.fileSize(fi.Length);
                                    }
                                    if (main.set.filesDateCreate)
                                    {
                                        // The date format comes from the formatDate setting. With
                                        // the default empty format, string.Format falls back to
                                        // the general DateTime text.
                                        workSheet.Cells[iCell, letterDateCreate] = string.Format("{0:" + main.set.formatDate + "}", fi.CreationTime);
                                    }
                                    if (main.set.filesDateEdit)
                                    {
                                        workSheet.Cells[iCell, letterDateEdit] = string.Format("{0:" + main.set.formatDate + "}", fi.LastWriteTime);
                                    }
                                }
                                catch (Exception)
                                {
                                    // On a metadata failure the name is still written, so the row
                                    // is not left blank. If the failure comes before the extension
                                    // step, the name keeps its extension.
                                    if (indent == 1)
                                    {
                                        workSheet.Cells[iCell, "A"] = displayFileName;
                                    }
                                    else
                                    {
                                        workSheet.Cells[iCell, "A"] = string.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + displayFileName;
                                    }
                                }
                            }
                            else
                            {
                                // On retire l'extension
                                if (main.set.deleteExt)
                                {
                                    displayFileName = Regex.Replace(displayFileName, @"\.[^.]+$", "");
                                }
                                // Indentation arborescence
                                if (indent == 1)
                                {
                                    workSheet.Cells[iCell, "A"] = displayFileName;
                                }
                                else
                                {
                                    workSheet.Cells[iCell, "A"] = String.Concat(Enumerable.Repeat(" ", (indent - 1) * 5 - 1)) + displayFileName;
                                }
                            }
                            // Chemins fichiers relatifs par rapport :\
                            if (!main.set.incLinkPath)
                            {
                                // The path column holds the full source path, not the possibly
                                // shortened display name.
                                workSheet.Cells[iCell, letterPath] = Regex.Replace(pathFile, @"^([a-zA-Z]):\\", "$1:");
                            }
                            else
                            {
                                // Chemin vers le fichier avec lien
                                string pathFileStringLink = Regex.Replace(pathFile, @"^([a-zA-Z]):\\", "$1:");
                                workSheet.Hyperlinks.Add(workSheet.Range[letterPath + iCell], pathFileStringLink, Type.Missing, pathFileStringLink, pathFileStringLink);
                            }
                        }
                    }
                }
            }
            
        }
        
        // Listage normal multiple
        private static void xlsList(List<string> path)
        {
            // The count is taken before sorting, and it decides the layout for every root.
            int numFolder = path.Count();
            foreach (string folderName in listing.orderBy(path, true))
            {
                // Si un seul chemin à analyser on va dans fonction simple
                if (numFolder == 1)
                {
                    // With one root, its contents start right at row 2 at depth 1, and no row is
                    // written for the root itself.
                    xlsListing(folderName, true);
                }
                // Sinon on a un ou plusieurs chemins à lister mais avec une fonction différente (pas de noms de fichiers car si un seul dossier à lister on passe en simple ci-dessus)
                else
                {
                    // With several roots, each root gets its own bracketed row and then its
                    // contents one level deeper.
                    List<string> pathDirList = listing.filesDirList(folderName, true);
                    List<string> pathFilesList = listing.filesDirList(folderName, false);
                    nbDir++;
                    iCell++;
                    workSheet.Cells[iCell, "A"] = "[" + listing.dirName(folderName) + "]";
                    workSheet.Cells[iCell, "B"] = lang["listNbFolder"];
                    // Date de création dossier
                    if (main.set.dirDateCreate)
                    {
                        DirectoryInfo di = new DirectoryInfo(folderName);
                        workSheet.Cells[iCell, letterDateCreate] = string.Format("{0:" + main.set.formatDate + "}", di.CreationTime);
                    }
                    // Nb Elements dossier
                    if (main.set.nbElms)
                    {
                        try
                        {
                            int nbFoldersSub = listing.nbFilesDir(folderName, true);
                            int nbFilesSub = listing.nbFilesDir(folderName, false);
                            // Same count text as in xlsListing. The difference is that here an
                            // empty root, or a root with no subfolders when only folders are
                            // listed, gets the empty marker.
                            if (!main.set.dir && (nbFoldersSub + nbFilesSub != 0))
                            {
                                workSheet.Cells[iCell, letterNbFiles] = nbFoldersSub + ((nbFoldersSub > 1) ? " " + lang["listNbFolders"] + ", " : " " + lang["listNbFolder"] + ", ")
                                                      + nbFilesSub + ((nbFilesSub > 1) ? " " + lang["listNbFiles"] : " " + lang["listNbFile"]);
                            }
                            else
                            {
                                if (nbFoldersSub != 0)
                                {
                                    workSheet.Cells[iCell, letterNbFiles] = nbFoldersSub + ((nbFoldersSub > 1) ? " " + lang["listNbFolders"] : " " + lang["listNbFolder"]);
                                }
                                else
                                {
                                    workSheet.Cells[iCell, letterNbFiles] = lang["listEmpty"];
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Root rows get a plain path cell, with no hyperlink even when incLinkPath is
                    // on.
                    workSheet.Cells[iCell, letterPath] = Regex.Replace(folderName, @"^([a-zA-Z]):\\", "$1:");
                    // Puis on appelle en deuxième lancement la fonction background sur le premier dossier trouvé en récursif facultatif
                    // On indente l'arborescence
                    indent++;
                    // firstPath is true so that xlsListing does not write this root's date or
                    // empty marker again, since they were just written on this row.
                    xlsListing(folderName, true);
                    // On indente d'un cran en arrière lorsqu'on revient à 0
                    indent--;
                }
            }
        }

        /// <summary>
        /// Entry point. The order is: reset the state, start a hidden Excel, choose a format, write
        /// the header, list the paths, then either save or save a temporary copy and zip it.
        /// </summary>
        public static void writeXLS()
        {
            // Init des variables
            init();

            // Instanciation de l'application Excel
            var xlApp = new Microsoft.Office.Interop.Excel.Application();
            // Excel also quits when listing or saving fails, else a hidden Excel stays running
            bool quit = false;
            // Every step up to the save runs inside try, so the finally block can close Excel on
            // any failure.
            try
            {
                // Interface cachée
                xlApp.Visible = false;
                // Message alert off (Enregistrer la classeur en écrasement...)
                xlApp.DisplayAlerts = false;

                // Création d'un nouveau document Excel vierge
                xlApp.Workbooks.Add(Type.Missing);

                // Affectation du document dans la classe Worksheet
                workSheet = xlApp.ActiveSheet;

                // On gère le format d'écriture différemment selon la version d'office, fonctionne à partir de 2000 et version CSV, mais pas 2003
                XlFileFormat xlsFormat;
                // With a version below 12 the format is xlExcel5 whatever the ext setting is.
                // Otherwise "xls" gives Excel 8, "xlsx" gives Open XML, and any other value gives
                // Windows CSV.
                if (main.wordVersion < 12)
                {
                    xlsFormat = XlFileFormat.xlExcel5;
                }
                else
                {
                    if (main.set.ext == "xls")
                    {
                        xlsFormat = XlFileFormat.xlExcel8;
                    }
                    else if (main.set.ext == "xlsx")
                    {
                        xlsFormat = XlFileFormat.xlOpenXMLWorkbook;
                    }
                    else
                    {
                        xlsFormat = XlFileFormat.xlCSVWindows;
                    }
                }
            
                // Mise en page Xls avec numéros de colonnes
                header();
            
                // Choix normal ou multi-selection
                xlsList(main.checkList);
            
                // Zip du listing
                if (main.set.zipList)
                {
                    // For "D:\out\list.xlsx" these steps give "D:\out\list", then "list", then
                    // "list.xlsx", then "D:\out\".
                    string fileOutputZip = Regex.Replace(main.pathFileOut, @"\.(?:xls|xlsx|csv)$", "");
                    string fileOutputZipNoPath = fileOutputZip.Substring(fileOutputZip.LastIndexOf("\\") + 1);
                    string fileNameFile = main.pathFileOut.Substring(main.pathFileOut.LastIndexOf("\\") + 1);
                    string fileOutputFolderNoFile = Regex.Replace(main.pathFileOut, Regex.Escape(fileNameFile), "");
                
                    // The workbook is saved under the temp folder, with the name prefixed, so that
                    // only the zip is produced next to the chosen output.
                    string tempFileName = Path.GetTempPath() + "LUD.temp.xls-" + fileNameFile;
                    // Excel is closed and marked as quit before createZip runs, so the finally
                    // block does not quit it a second time.
                    workSheet.SaveAs(tempFileName, xlsFormat, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    xlApp.Workbooks.Close();
                    xlApp.Quit();
                    quit = true;
                
                    // create zip
                    listing.createZip(fileOutputZipNoPath, fileNameFile, fileOutputFolderNoFile, "");
                
                    try
                    {
                        // A failure to delete the temporary copy is ignored; the zip is already
                        // made.
                        File.Delete(tempFileName);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    // Enregistrement du Xls
                    workSheet.SaveAs(main.pathFileOut, xlsFormat, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    // Fermeture de l'application Excel
                    xlApp.Workbooks.Close();
                    xlApp.Quit();
                    quit = true;
                }
            }
            finally
            {
                // The quit flag makes Close and Quit run once. They run here only when an
                // exception came before either save branch finished.
                if (!quit)
                {
                    xlApp.Workbooks.Close();
                    xlApp.Quit();
                }
                // FinalReleaseComObject drops the runtime's references to the worksheet and the
                // application, so the Excel process is not kept alive by this program.
                if (Marshal.IsComObject(xlApp))
                {
                    if (workSheet != null) Marshal.FinalReleaseComObject(workSheet);
                    Marshal.FinalReleaseComObject(xlApp);
                }
            }
            
        }
    }
}
