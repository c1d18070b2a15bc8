/*
 * Supplies the program's English user-interface and list-output text as a lookup table from string
 * keys to display strings. The keys group into menu labels, control captions, tooltips, dialog
 * titles and tags written into generated lists. The exporter reads entries by key, for example the
 * folder and file count words and the "Create :" and "Last write :" labels in the text list. Since
 * lookups go by exact key, a key renamed here must be renamed at every caller too.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace LUD
{
  /*English*/
  class LanguageStrings
  {
    /// <summary>
    /// Builds and returns the whole table in one expression, so each call gives a new Hashtable. A
    /// caller that adds or changes entries in its copy doesn't alter the table other callers get.
    /// Keys are compared case-sensitively with the default comparer, so "listNbFile" and
    /// "listnbfile" are different entries. A Hashtable indexer returns null for an absent key. When
    /// that null is joined into text with + in C#, it adds nothing rather than failing.
    /// </summary>
    public static Hashtable array()
    {
      // The collection initializer calls Add for each pair, so a repeated key throws
      // ArgumentException when the table is built. Some entries come in pairs chosen by count: the
      // exporter uses listNbFolder or listNbFolders, and listNbFile or listNbFiles, depending on
      // whether a count is above 1. The labelUpdateNotOk fragments carry their own leading and
      // trailing spaces and line break. The "\n" sequences inside tooltip values are real line
      // breaks. In toolTipFormatDate the C# literal "\\" yields one backslash in the displayed
      // text.
      Hashtable tab = new Hashtable {
        { "softName", "LUD" },
        { "defaultFileName", "List" },
        /*Menu*/
        { "menuUpdate", "Update" },
        { "menuLangue", "Langue" },
        { "menuAbout", "About" },
        { "menuOther", "Other" },
        { "menuAddRightClick", "Add to the right click" },
        { "menuCurrentDirAutoselect", "Current folder automatically selected" },
        { "menuCloseProgramAfterGen", "Close the application after generation" },
        { "menuDebugMode", "Debug mode" },
        { "menuRememberSettings", "Save settings" },
        { "menuResetSettings", "Reset settings" },
        { "menuLangueFrench", "French" },
        { "menuLangueEnglish", "English" },
        /*Content*/
        { "tabControlDirToList", "Folder(s) to list" },
        { "tabControlOutPut", "Output" },
        { "tabControlAdvanced", "Advanced" },
        { "groupBoxOutputFolder", "Target folder" },
        { "groupBoxNameNType", "Name and format" },
        { "groupBoxHtmlSource", "HTML source" },
        { "groupBoxCompress", "Compression" },
        { "groupBoxDisplayOption", "Display options" },
        { "groupBoxFilter", "Filter" },
        { "groupBoxSort", "Sorting" },
        { "checkboxLinks", "Clickable links" },
        { "checkboxDeleteExt", "Delete extensions" },
        { "checkboxFileSize", "File size" },
        { "checkboxNumberItems", "Number of items of every folder" },
        { "checkboxDateEdit", "File modification date" },
        { "checkboxDateFolders", "Folders" },
        { "checkboxDateFiles", "Files" },
        { "checkboxListFolders", "List of folders" },
        { "checkboxListFiles", "List of files" },
        { "checkboxHiddenFilesFolders", "Include hidden files and folders" },
        { "checkboxContentSubdir", "Include the contents of subdirectories" },
        { "checkboxHideFolder", "Hide folder" },
        { "checkboxZipList", "Archive list in ZIP format" },
        { "checkboxRegexCase", "Case" },
        { "radioInclude", "Include" },
        { "radioExclude", "Exclude" },
        { "radioOnLine", "Online" },
        { "radioInFolder", "In a folder" },
        { "labelFileName", "Filename" },
        { "labelFileFormat", "File format" },
        { "labelDateCreate", "Creation date :" },
        { "labelDateFormat", "Format date" },
        { "labelExtensions", "Extensions :" },
        { "labelRegex", "Expression régulière" },
        { "labelList", "List :" },
        { "labelSortingBy", "Sorting by" },
        { "labelOrderBy", "Order by" },
        { "labelPassArchive", "Password archive" },
        { "fieldFormatDate", "ddd MMM dd, yyyy hh:mm tt" },
        { "fieldFilterAll", "ALL" },
        { "fieldSelectFormatHtm", "Document web - HTM" },
        { "fieldSelectFormatHtml", "Document web - HTML" },
        { "fieldSelectFormatTxt", "Document text - TXT" },
        { "fieldSelectFormatXls", "Document Excel - XLS" },
        { "fieldSelectFormatXlsx", "Document Excel - XLSX" },
        { "fieldSelectFormatCsv", "Document Excel - CSV" },
        { "fieldSelectName", "Name" },
        { "fieldSelectType", "Type" },
        { "fieldSelectSize", "Size" },
        { "fieldSelectDateCreate", "Creation date :" },
        { "fieldSelectDateEdit", "File modification date" },
        { "fieldSelectAsc", "Ascending" },
        { "fieldSelectDesc", "Descending" },
        { "errorProtectDir", "This folder is write protected ! Change this location or restart the application as administrator !" },
        { "toolTipParam", "Settings" },
        { "toolTipOnLine", "The list must require an internet\nconnection to be read correctly" },
        { "toolTipHtmlInDir", "If the list is moved, the file will\nautomatically" },
        { "toolTipZip", "Useful if you want to save space or\nattach a list in an email" },
        { "toolTipFormatDate", "Day = d, dd, ddd, dddd (Ex : 9, 09, Sun, Sunday)\n" +
                               "Month = M, MM, MMM, MMMM (Ex : 3, 03, Mar, March)\n" +
                               "Year = y, yy, yyy, yyyy (Ex : 8, 08, 008, 2008)\n" +
                               "Hour = h, hh, H, HH (Ex : 4, 04, 16, 16)\n" +
                               "Minute = m, mm (Ex : 5, 05)\n" +
                               "Second = s, ss (Ex : 7, 07)\n" +
                               "AM or PM = t, tt (Ex : P, PM)\n" +
                               "\n" +
                               "To use one of these characters normally,\n" +
                               "escape it with a \\" },
        /*Special*/
        { "specialFolderDesktop", "Desktop" },
        { "specialFolderDocuments", "Documents" },
        { "specialFolderNetwork", "Network" },
        /*Button*/
        { "buttonGenerate", "Generate the list" },
        /*About*/
        { "titleAbout", "About" },
        { "labelAboutInfos", "LUD © Freeware : Version" },
        { "labelAboutAuthor", "Programmed by Zenbevan" },
        { "labelAboutShortAuthor", "By Zenbevan" },
        { "toolTipFaceBook", "Follow the application on Facebook" },
        { "toolTipGooglePlus", "Follow the application on Google +" },
        { "toolTipRSS", "RSS application" },
        { "toolTipHome", "Visit the official site of application" },
        { "toolTipDon", "Donate to author application" },
        { "toolTipCom", "Bugs, criticism, ideas or comments" },
        /*Generate*/
        { "titleGenerate", "File generation" },
        { "labelGenerateBeing", "The file is being generated..." },
        { "labelGenerateInfos", "This process can take several minutes !" },
        /*Update*/
        { "titleUpdate", "Update" },
        { "labelUpdateCheck", "Checking update current..." },
        { "labelUpdateOk", "The utility is fully up to date !" },
        { "labelUpdateNotOk1", "You use version " },
        { "labelUpdateNotOk2", "\nThe latest version is " },
        { "labelUpdateNotOk3", " !" },
        { "linkUpdateOfficialSite", "Official site" },
        /*Data*/
        { "linkUrl", "http://listing-tool.example" },
        { "errorLine", "Failed to connect to server !" },
        /*Some tags in the list*/
        { "listHtmlLang", "en" },
        { "listCulture", "en-US" },
        { "listDirInfoName", "Directorie : " },
        { "listDirInfoName2", "Multiple list" },
        { "listToolTipPath", "Relative path :" },
        { "listProgramBy", "Programmed by Zenbevan" },
        { "listHome", "Visit the official site of application" },
        { "listHome2", "Official site of application :" },
        { "listTitleTop", "Top" },
        { "listTitleExpandAll", "Expand / collapse list" },
        { "listNbFolders", "folders" },
        { "listNbFolder", "folder" },
        { "listNbFiles", "files" },
        { "listNbFile", "file" },
        { "listEmpty", "Empty" },
        { "listTxtCreate", "Create :" },
        { "listTxtEdit", "Last write :" },
        { "listXlsCellTree", "Name/tree" },
        { "listXlsCellType", "Type" },
        { "listXlsCellSize", "Size" },
        { "listXlsCellDateCreate", "Creation date" },
        { "listXlsCellDateEdit", "Modification date" },
        { "listXlsCellNbElms", "Number of elements" },
        { "listXlsCellPath", "Access path" },
        { "rightClick", "List this folder" },
        { "titleLoginNetwork", "Acces denied" },
        { "usernameLoginNetwork", "Username" },
        { "passwordLoginNetwork", "Password" },
        { "buttonLoginNetwork", "Login" },
        { "errorLoginNetwork", "Failed identification" }
      };
      // The table is returned as built, with no copy kept inside this class.
      return tab;
    }
  }
}
