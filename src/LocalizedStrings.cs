/*
 * Builds a lookup table that maps string keys to interface and output text, mostly in French. The
 * keys group by prefix: menu, tab, group box, checkbox, radio and label captions; field values and
 * choices; tooltips and errors; about, generate and update dialog text; text used inside generated
 * lists (the "list" keys); and network-login prompts. A single static method fills and returns a
 * fresh Hashtable on every call, so it keeps no state between calls and needs no setup.
 */
using System;
using System.Collections;

namespace LUD
{
    /// <summary>
    /// Holds no fields or instances; the text lives only inside the method body, and a caller sees
    /// it only by calling array() and looking up a key.
    /// </summary>
    class LocalizedStrings
    {
        /// <summary>
        /// Returns a new, non-generic Hashtable on every call, so one caller's changes to its table
        /// never reach another's. The table holds keys and values as object, so readers must cast
        /// them to string. Its indexer returns null for a missing key rather than throwing, and
        /// string keys compare case-sensitively, so a mistyped key such as "MenuAbout" quietly
        /// yields null.
        /// </summary>
        public static Hashtable array()
        {
            Hashtable varsTrans = new Hashtable
            {
                {"softName", "LUD"},
                {"defaultFileName", "Liste"},

                {"menuUpdate", "Mise à jour"},
                {"menuLangue", "Langue"},
                {"menuAbout", "À propos"},
                {"menuOther", "Autres"},
                {"menuAddRightClick", "Ajouter au clic droit"},
                {"menuCurrentDirAutoselect", "Dossier courant automatiquement sélectionné"},
                {"menuCloseProgramAfterGen", "Fermer l'application après génération"},

                {"menuDebugMode", "Debug mode"},
                {"menuRememberSettings", "Mémoriser les paramètres"},
                {"menuResetSettings", "Réinitialiser les paramètres"},

                {"menuLangueFrench", "Français"},
                {"menuLangueEnglish", "Anglais"},

                {"tabControlDirToList", "Dossier(s) à lister"},
                {"tabControlOutPut", "Sortie"},
                {"tabControlAdvanced", "Avancé"},

                {"groupBoxOutputFolder", "Dossier de destination"},
                {"groupBoxNameNType", "Nom et format"},
                {"groupBoxHtmlSource", "Source HTML"},
                {"groupBoxCompress", "Compression"},
                {"groupBoxDisplayOption", "Options d'affichage"},
                {"groupBoxFilter", "Filtrage"},
                {"groupBoxSort", "Tri"},

                {"checkboxLinks", "Liens cliquables"},
                {"checkboxDeleteExt", "Supprimer les extensions"},
                {"checkboxFileSize", "Poids des fichiers"},
                {"checkboxNumberItems", "Nombre d'éléments de chaque dossier"},
                {"checkboxDateEdit", "Date de modification des fichiers"},
                {"checkboxDateFolders", "Dossiers"},
                {"checkboxDateFiles", "Fichiers"},
                {"checkboxListFolders", "Liste des dossiers"},
                {"checkboxListFiles", "Liste des fichiers"},
                {"checkboxHiddenFilesFolders", "Inclure les dossiers et fichiers cachés"},
                {"checkboxContentSubdir", "Inclure le contenu des sous-répertoires"},
                {"checkboxHideFolder", "Cacher le dossier"},
                {"checkboxZipList", "Archiver la liste au format ZIP"},
                {"checkboxRegexCase", "Case"},

                {"radioInclude", "Inclure"},
                {"radioExclude", "Exclure"},
                {"radioOnLine", "En ligne"},
                {"radioInFolder", "Dans un dossier"},

                {"labelFileName", "Nom du fichier"},
                {"labelFileFormat", "Format du fichier"},
                {"labelDateCreate", "Date de création :"},
                {"labelDateFormat", "Format de la date"},
                {"labelExtensions", "Extensions :"},
                {"labelRegex", "Expression régulière"},
                {"labelList", "Lister :"},
                {"labelSortingBy", "Trier par"},
                {"labelOrderBy", "Par ordre"},
                {"labelPassArchive", "Mot de passe de l'archive"},

                {"fieldFormatDate", "Le dd/MM/yyyy à HH\\hmm"},
                {"fieldFilterAll", "TOUT"},

                {"fieldSelectFormatHtm", "Document web - HTM"},
                {"fieldSelectFormatHtml", "Document web - HTML"},
                {"fieldSelectFormatTxt", "Document texte - TXT"},
                {"fieldSelectFormatXls", "Document Excel - XLS"},
                {"fieldSelectFormatXlsx", "Document Excel - XLSX"},
                {"fieldSelectFormatCsv", "Document Excel - CSV"},

                {"fieldSelectName", "Nom"},
                {"fieldSelectType", "Type"},
                {"fieldSelectSize", "Taille"},
                {"fieldSelectDateCreate", "Date de création"},
                {"fieldSelectDateEdit", "Dernière modification"},

                {"fieldSelectAsc", "Croissant"},
                {"fieldSelectDesc", "Décroissant"},

                {"errorProtectDir", "Ce dossier est protégé en écriture ! Modifier cet emplacement ou relancez l'application en tant qu'administrateur !"},

                {"toolTipParam", "Paramètres"},

                {"toolTipOnLine", "La liste nécessitera obligatoirement d'une\nconnexion internet pour être lu correctement"},
                {"toolTipHtmlInDir", "Si la liste est déplacée, ce dossier la\nsuivra automatiquement"},
                {"toolTipZip", "Utile si vous voulez gagner de la place ou\njoindre la liste dans un mail"},
                {"toolTipFormatDate", "Jour = d, dd, ddd, dddd (Ex : 9, 09, Dim, Dimanche)\nMois = M, MM, MMM, MMMM (Ex : 3, 03, Mar, Mars)\nAnnée = y, yy, yyy, yyyy (Ex : 8, 08, 008, 2008)\nHeure = h, hh, H, HH (Ex : 4, 04, 16, 16)\nMinute = m, mm (Ex : 5, 05)\nSeconde = s, ss (Ex : 7, 07)\n\nPour utiliser un de ces caractères normalement,\néchappez le avec un \\"},

                {"specialFolderDesktop", "Bureau"},
                {"specialFolderDocuments", "Mes documents"},
                {"specialFolderNetwork", "Réseau"},

                {"buttonGenerate", "Générer la liste"},

                {"titleAbout", "À propos"},
                {"labelAboutInfos", "LUD © Freeware : Version"},
                {"labelAboutAuthor", "Programmé par Martin Durand"},
                {"labelAboutShortAuthor", @"Par Martin Durand"},

                {"toolTipFaceBook", "Suivre l'application sur Facebook"},
                {"toolTipGooglePlus", "Suivre l'application sur Google +"},
                {"toolTipRSS", "Flux RSS de l'application"},
                {"toolTipHome", "Visiter le site officiel de l'application"},
                {"toolTipDon", "Faire un don à l'auteur de l'application"},
                {"toolTipCom", "Bugs, critiques, idées ou commentaires"},

                {"titleGenerate", "Génération du fichier"},
                {"labelGenerateBeing", "Le fichier est en cours de génération..."},
                {"labelGenerateInfos", "Ce processus peut durer plusieurs minutes !"},

                {"titleUpdate", "Mise à jour"},
                {"labelUpdateCheck", "Vérification de mise à jour en cours..."},
                {"labelUpdateOk", "L'utilitaire est bien à jour !"},
                {"labelUpdateNotOk1", "Vous utilisez la version "},
                {"labelUpdateNotOk2", "\nLa dernière version est la "},
                {"labelUpdateNotOk3", " !"},
                {"linkUpdateOfficialSite", "Site officiel"},

                {"linkUrl", "http://folder-lister.example"},

                {"errorLine", @"Echec de la connexion au serveur !"},

                {"listHtmlLang", "fr"},
                {"listCulture", "fr-FR"},

                {"listDirInfoName", @"Répertoire : "},
                {"listDirInfoName2", @"Liste multiple"},

                {"listToolTipPath", @"Chemin relatif :"},

                {"listProgramBy", @"Programmé par Martin Durand"},
                {"listHome", @"Visitez le site officiel de l'application"},
                {"listHome2", @"Site officiel de l'application :"},

                {"listTitleTop", @"Remonter"},
                {"listTitleExpandAll", @"Plier/déplier la liste"},

                {"listNbFolders", @"dossiers"},
                {"listNbFolder", @"dossier"},
                {"listNbFiles", @"fichiers"},
                {"listNbFile", @"fichier"},
                {"listEmpty", @"Vide"},

                {"listTxtCreate", @"Création :"},
                {"listTxtEdit", @"Modification :"},

                {"listXlsCellTree", @"Nom/arborescence"},
                {"listXlsCellType", @"Type"},
                {"listXlsCellSize", @"Taille"},
                {"listXlsCellDateCreate", @"Date de création"},
                {"listXlsCellDateEdit", @"Date de modification"},
                {"listXlsCellNbElms", @"Nombre d'éléments"},
                {"listXlsCellPath", @"Chemin d'accès"},

                {"rightClick", @"Lister ce dossier"},

                {"titleLoginNetwork", @"Accès réfusé"},
                {"usernameLoginNetwork", @"Utilisateur"},
                {"passwordLoginNetwork", @"Mot de passe"},
                {"buttonLoginNetwork", @"Connexion"},
                {"errorLoginNetwork", @"Echec de l'identification"}
            };
            // Hands the caller the table just built; the next call builds another one from
            // scratch.
            return varsTrans;
        }
    }
}
