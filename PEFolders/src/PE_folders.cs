/*
 * Resolves the folder paths the program uses on Windows CE. Base folders such as My Documents,
 * Program Files, temp and application data are looked up once and cached in static string fields,
 * and most other folders are built by appending fixed subfolder names to them. When a resolved
 * data or application folder does not exist, the getter retries the same path under the storage
 * card with the most free space; that card is found by probing four card roots through the coredll
 * GetDiskFreeSpaceEx import. An empty backing field means "not resolved yet". Folder_MyPenmap can
 * be overridden, and every folder built on it follows the override, while the FolderStandard_
 * variants always build on the default under My Documents.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

// Hinweis wegen der Datenverzeichnisse:
// Die Datenverzeichnisse liegen auf
// Personal/My Penmap und auf Personal/My Mosaics.

namespace PEFolders {
   // WinCE: in coredll.dll
   
    public static class PE_folders
   {
      /// <summary>
      /// Windows CE import from coredll.dll. The three out values are byte counts, and
      /// freediskspace reads only FreeBytesAvailable.
      /// </summary>
      [DllImport("coredll.dll", SetLastError = true)]
      public static extern int GetDiskFreeSpaceEx(string DirectoryName,
                          out ulong FreeBytesAvailable,
                          out ulong TotalBytesAvailable,
                          out ulong TotalFreeBytes);

      /// <summary>
      /// Returns the root of whichever known card folder exists and has the most bytes available to
      /// the caller, or "" when none qualifies. The four roots are checked in a fixed order, and a
      /// later card wins only with strictly more free space. So if Storage Card and SD Card both
      /// report 100 bytes, "\\Storage Card" is kept.
      /// </summary>
      private static string HasStorageCard()
      {
         String DealerCatalogPath = "";
         // Starting max at 0 means a card that reports 0 free bytes, including one whose query
         // threw, is never chosen.
         ulong max = 0;
         ulong free = 0;

         if( Directory.Exists("\\Storage Card") )
         {
            free = freediskspace("\\Storage Card");
            if (free > max)
            {
               DealerCatalogPath = "\\Storage Card";
               max = free;
            }
         }
         if (Directory.Exists("\\CF Card"))
         {
             free = freediskspace("\\CF Card");
             if (free > max)
             {
                 DealerCatalogPath = "\\CF Card";
                 max = free;
             }
         }
         if (Directory.Exists("\\SD Card"))
         {
             free = freediskspace("\\SD Card");
             if (free > max)
             {
                 DealerCatalogPath = "\\SD Card";
                 max = free;
             }
         }
         if (Directory.Exists("\\SD-MMC card"))
         {
             free = freediskspace("\\SD-MMC card");
             if (free > max)
             {
                 DealerCatalogPath = "\\SD-MMC card";
                 max = free;
             }
         }

         return DealerCatalogPath;
      }

      /// <summary>
      /// Returns the bytes available on the volume holding targetdir, or 0 if the call throws, for
      /// example a DllNotFoundException when coredll.dll is absent on a desktop runtime. Only the
      /// out value is used; the API's integer result is not inspected.
      /// </summary>
      private static ulong freediskspace(string targetdir)
      {
         try
         {
            ulong FreeBytesAvailable=0, TotalBytesAvailable=0, TotalFreeBytes=0;
            GetDiskFreeSpaceEx(targetdir, out FreeBytesAvailable, out TotalBytesAvailable, out TotalFreeBytes);
            return FreeBytesAvailable;
         }
         catch
         {
            return 0;
         }
      }

      /// <summary>
      /// Cache fields for the lazily resolved folders. Because "" is the "not yet resolved" marker,
      /// a lookup that really returns "" is repeated on every read.
      /// </summary>
      static String BF_Path_Docs = "";
      static String BF_Path_Personal = "";
      static String BF_PathTemp = "";
      static String BF_Path_Programs = "";

      /// <summary>
      /// Folder_MyDocuments -
      /// liefert den Pfad von SpecialFolder.Personal.
      /// </summary>
      public static string Folder_MyDocuments
      {
         get
         {
            if (BF_Path_Docs == "")
            {
               BF_Path_Docs = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            return BF_Path_Docs;
         }
      }

      /// <summary>
      /// Reads the same SpecialFolder.Personal value as Folder_MyDocuments but caches it in its own
      /// field.
      /// </summary>
      public static string Folder_Personal
      {
         get
         {
            if (BF_Path_Personal == "")
            {
               BF_Path_Personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
            return BF_Path_Personal;
         }
      }

      public static string Folder_Programs
      {
         get
         {
            // since PM9
            if (BF_Path_Programs == "")
            {
               // Goes through CEFolders and SHGetSpecialFolderPath with CSIDL_PROGRAM_FILES, so it
               // depends on coredll.dll being loadable.
               BF_Path_Programs = CEFolders.getProgPath();
            }
            return BF_Path_Programs;
         }
      }

      /// <summary>
      /// Gives the temp dir with backslash at the end
      /// </summary>
      public static string Folder_TempFiles
      {
         get {
            // Path.GetTempPath is called only on the first read; later reads return the cached
            // string.
            if (BF_PathTemp == "")
            {
               BF_PathTemp = Path.GetTempPath();
            }
            return BF_PathTemp;
         }
      }

      /// <summary>
      /// Gibt den Verzeichnisnamen der Speicherkarte mit dem meisten freien Speicher zurück,
      /// mithin den besseren Sicherungsort.
      /// teils ist das SD-Card, sonst MyDocuments
      /// </summary>
      public static String Folder_BestBig
      {
         get {
            // Not cached: every read probes the cards and their free space again, so the result
            // changes when a card is inserted or removed. With no usable card it returns
            // Folder_MyDocuments.
            String DealerCatalogPath = HasStorageCard();
            if (DealerCatalogPath != "")
            {
               return DealerCatalogPath;
            }
            return Folder_MyDocuments;
         }
      }

      static String BF_AppDir = "";
      public static string Folder_Application
      {
         get{
            if (BF_AppDir == "")
            {
               // Takes the directory of the executing assembly's first module. Any exception
               // leaves the field empty, so the next read tries again.
               try {
                  // Abspalten von PenmapHH.exe
                  BF_AppDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
               }
               catch
               {
                  BF_AppDir = "";
               }

               // Kommt mit SD-Storage-Programmierung
               try
               {
                  // If that directory is missing, the getter tries it as a path under the best
                  // card. Because the resolved path starts with a backslash, plain concatenation
                  // gives a rooted path, e.g. "\\SD Card" + "\\X" gives "\\SD Card\\X". If the
                  // card variant is also missing, the original value is kept. If the module lookup
                  // failed and left "", the card root itself is tested and can become the result.
                  if (!System.IO.Directory.Exists(BF_AppDir))
                  {
                     String DealerCatalogPath = HasStorageCard();
                     String DealerCatalogFile = DealerCatalogPath + BF_AppDir;
                     if (System.IO.Directory.Exists(DealerCatalogFile))
                     {
                        BF_AppDir = DealerCatalogFile;
                     }
                  }
               }
               catch (System.Exception)
               {
               }

            }
            return BF_AppDir;
         }
      }

      /// <summary>
      /// Encore Data Directory
      /// - for configfiles, for settings, for import, for export
      /// </summary>
      static String BF_DataDir = "";
      /// <summary>
      /// The fallback from ApplicationData to My Documents happens only when GetFolderPath throws.
      /// The card retry runs only on this first resolution, so a card inserted later is not taken
      /// into account.
      /// </summary>
      public static string Folder_EncoreApplicationData
      {
         get {
            if (BF_DataDir == "")
            {
               try
               {
                  BF_DataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
               }
               catch
               {
                  BF_DataDir = Folder_MyDocuments;
               }
               // The subfolder name is appended before the existence check, so both the fallback
               // and the card retry test the full data folder. Backup, origback, key, settings,
               // stock and configfiles all sit below this result.
               BF_DataDir += "\\Penmap encore";

               // Kommt mit SD-Storage-Programmierung
               try
               {
                  if (!System.IO.Directory.Exists(BF_DataDir))
                  {
                     String DealerCatalogPath = HasStorageCard();
                     String DealerCatalogFile = DealerCatalogPath + BF_DataDir;
                     if (System.IO.Directory.Exists(DealerCatalogFile))
                     {
                        BF_DataDir = DealerCatalogFile;
                     }
                  }
               }
               catch (System.Exception)
               {
               }
            }
            return BF_DataDir;
         }
      }

      public static bool IsPenmapUNV = false;

      /// <summary>
      /// Verzeichnisname / \ wird immer konstruiert am Verzeichnisnamen angehängt
      /// </summary>
      static String App_DataDir = "";
      /// <summary>
      /// Resolves the same way as Folder_EncoreApplicationData but appends no subfolder. It returns
      /// the bare ApplicationData path, the My Documents fallback, or its storage card variant.
      /// </summary>
      public static string Folder_ApplicationData
      {
         get {
            if (App_DataDir == "")
            {
               try
               {
                  App_DataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
               }
               catch
               {
                  App_DataDir = Folder_MyDocuments;
               }

               // Kommt mit SD-Storage-Programmierung
               try
               {
                  if (!System.IO.Directory.Exists(App_DataDir))
                  {
                     String DealerCatalogPath = HasStorageCard();
                     String DealerCatalogFile = DealerCatalogPath + App_DataDir;
                     if (System.IO.Directory.Exists(DealerCatalogFile))
                     {
                        App_DataDir = DealerCatalogFile;
                     }
                  }
               }
               catch (System.Exception)
               {
               }
            }
            return App_DataDir;
         }
      }

      /// <summary>
      /// Photos, sketches, fingerprint, signature and Xfiles all return Folder_MyPenmap, so they
      /// share one folder and follow any override.
      /// </summary>
      public static string Folder_Photos                // testweise hierhin :
      {
         get
         {
            return Folder_MyPenmap;
         }
      }
      public static string Folder_Sketches
      {
         get
         {
            return Folder_MyPenmap;
         }
      }
      public static string Folder_Fingerprint         // testweise für GPSDrive hierhin :
      {
         get
         {
            return Folder_MyPenmap;
         }
      }


      /// <summary>
      /// Delegates to Folder_BestBig, so it is recomputed on every read and may be a bare card
      /// root.
      /// </summary>
      public static string Folder_PostProcess
      {
         get {
            return Folder_BestBig;
         }
      }
      public static string Folder_Signature
      {
         get {
            return Folder_MyPenmap;
         }
      }
	  
       public static string Folder_Xfiles
      {
         get
         {
            return Folder_MyPenmap;
         }
      }

      /// <summary>
      /// Override for Folder_MyPenmap. While it is "", the default under My Documents is rebuilt on
      /// each read rather than stored here.
      /// </summary>
      static String BF_Path_MyPenmap = "";
      public static string Folder_MyPenmap
      {
         get {
            // ohne gesetzten Pfad gilt der Standard unter MyDocuments
            if (BF_Path_MyPenmap == "")
            {
               return Folder_MyDocuments + "\\My Penmap";
            }
            return BF_Path_MyPenmap;
         }
         // Assigning "" restores the default path.
         set { BF_Path_MyPenmap = value; }
      }

      /// <summary>
      /// The getter always builds the default and ignores the override. The setter writes the same
      /// override field as Folder_MyPenmap, so assigning here changes Folder_MyPenmap and
      /// everything derived from it, not the value this getter returns.
      /// </summary>
      public static string FolderStandard_MyPenmap
      {
         get
         {
            return Folder_MyDocuments + "\\My Penmap";
         }
         set
         {
            BF_Path_MyPenmap = value;
         }
      }
      public static string Folder_MyMosaics
      {
         get {
            // Always under My Documents; the Folder_MyPenmap override does not affect it.
            return Folder_MyDocuments + "\\My Mosaics";
         }
      }

      public static string Folder_BackgroundMaps          // an Folder_MyPenmap anknüpfend
      {
         get {
            // Follows the override. With the override set to "\\SD Card\\Data" it gives "\\SD
            // Card\\Data\\BackgroundMaps"; without it, the default folder under My Documents plus
            // "\\BackgroundMaps".
            return Folder_MyPenmap + "\\BackgroundMaps";
         }
      }
      public static string FolderStandard_BackgroundMaps          // an Folder_MyPenmap anknüpfend
      {
         get
         {
            // Built on FolderStandard_MyPenmap, so it stays on the default path even while an
            // override is set.
            return FolderStandard_MyPenmap + "\\BackgroundMaps";
         }
      }

      public static string Folder_Export                  // an Folder_MyPenmap anknüpfend
      {
         get {
            return Folder_MyPenmap + "\\Export";
         }
      }
      public static string FolderStandard_Export                  // an Folder_MyPenmap anknüpfend
      {
         get
         {
            return FolderStandard_MyPenmap + "\\Export";
         }
      }

      public static string Folder_Import                  // an Folder_MyPenmap anknüpfend
      {
         get {
            return Folder_MyPenmap + "\\Import";
         }
      }

      // neues Datensystem, Ende Nov.2012
      /// <summary>
      /// Verzeichnisname / \ wird immer konstruiert am Verzeichnisnamen angehängt
      /// Folder_MapApplicationData
      /// es wird nicht zwischen a) User-zugeschnittene Daten
      /// und b) Programm-Daten unterschieden, es gibt also effektiv nur einen Datenordner
      /// </summary>
      public static String Map_DataDir = "";
      public static string Folder_MapApplicationData
      {
         get
         {
            // Map_DataDir is public, so a value assigned before the first read is returned as is
            // and the resolution below is skipped.
            if (Map_DataDir == "")
            {
               try
               {
                  Map_DataDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
               }
               catch
               {
                  Map_DataDir = Folder_MyDocuments;
               }
               // Uses its own subfolder name but the same fallback and card retry as
               // Folder_EncoreApplicationData.
               Map_DataDir += "\\Penmap WMS";

               // Kommt mit SD-Storage-Programmierung
               try
               {
                  if (!System.IO.Directory.Exists(Map_DataDir))
                  {
                     String DealerCatalogPath = HasStorageCard();
                     String DealerCatalogFile = DealerCatalogPath + Map_DataDir;
                     if (System.IO.Directory.Exists(DealerCatalogFile))
                     {
                        Map_DataDir = DealerCatalogFile;
                     }
                  }
               }
               catch (System.Exception)
               {
               }
            }
            return Map_DataDir;
         }
      }

      /// <summary>
      /// Application folder of PM8 on Windows CE
      /// </summary>
      public static string Folder_Application_PM8
      {
         get {
            // A fixed absolute path that is not resolved through the system or the storage cards.
            // Folder_Backup_PM8 and Folder_OrigBackup_PM8 append to it.
            return "\\Program Files\\Penmap.com\\Penmap encore";
         }
      }

      public static string Folder_Backup_PM8                      // an Folder_Application_PM8 anknüpfend
      {
         get {
            return Folder_Application_PM8 + "\\backup";
         }
      }
      /// <summary>
      /// Only for PM8! not for PM 10
      /// </summary>
      public static string Folder_OrigBackup_PM8                      // an Folder_Application_PM8 anknüpfend
      {
         get {
            return Folder_Application_PM8 + "\\origback";
         }
      }


      #region  new Increment backup-Directories

      public static string Folder_Backup                      // an Folder_DataDir anknüpfend
      {
         get {
            // Backup root under the data folder, so it inherits that folder's card retry.
            return Folder_EncoreApplicationData + "\\backup";
         }
      }

      /// <summary>
      /// The leading backslash lets these names be appended directly. The backup, origback and live
      /// configfiles and settings folders therefore share the same layout.
      /// </summary>
      static string fn_configfiles = "\\configfiles";
      static string fn_settings = "\\settings";

      public static string Folder_Backup_configfiles                      // an Folder_DataDir anknüpfend
      {
         get {
            return Folder_Backup + fn_configfiles;
         }
      }
      public static string Folder_Backup_settings                      // an Folder_DataDir anknüpfend
      {
         get {
            return Folder_Backup + fn_settings;
         }
      }

      public static string Folder_OrigBackup_PM9                      // an Folder_DataDir anknüpfend
      {
         get {
            return Folder_EncoreApplicationData + "\\origback";
         }
      }
      public static string Folder_OrigBackup_PM9_configfiles                      // an Folder_DataDir anknüpfend
      {
         get {
            return Folder_OrigBackup_PM9 + fn_configfiles;
         }
      }
      public static string Folder_OrigBackup_PM9_settings                      // an Folder_DataDir anknüpfend
      {
         get {
            return Folder_OrigBackup_PM9 + fn_settings;
         }
      }

      #endregion

      public static string Folder_Key
      {
         get {
            // Stored under the data folder rather than under Folder_MyPenmap, so the override does
            // not move it.
            return Folder_EncoreApplicationData + "\\key";
         }
      }

      /// <summary>
      /// Ortsangabe für Bootstrip im MyPM-Verzeichnis. GrpProtocol_m.cs : LoadState
      /// </summary>
      public static string Folder_CorrectionFiles
      {
         get {
            // Follows the Folder_MyPenmap override.
            return Folder_MyPenmap + "\\correctionfiles";
         }
      }


      public static string Folder_Settings                  // von Folder_DataDir anknüpfend
      {
         get {
            return Folder_EncoreApplicationData + fn_settings;
         }
      }



      public static string Folder_Stock
      {
         get {
            // Root for the stock subfolders below: lang, fills, keybackup, icons, wav, lists,
            // fixed, ntrip and Start.
            return Folder_EncoreApplicationData + "\\stock";
         }
      }

      public static string Folder_Languages
      {
         get {
            return Folder_Stock + "\\lang";
         }
      }

      public static string Folder_FillBitmaps
      {
         get {
            return Folder_Stock + "\\fills";
         }
      }

      public static string Folder_KeyBackup                      // von Folder_DataDir anknüpfend
      {
         get {
            // This is the only getter that creates its folder. A creation failure is swallowed and
            // the path is returned anyway, so the folder may still not exist.
            string path = Folder_Stock + "\\keybackup";
            if (!System.IO.Directory.Exists(path))
            {
               try              // kurz: im Zweifel gibt es halt keinen keyBackup-Ordner
               {
                  System.IO.Directory.CreateDirectory(path);
               }
               catch (System.Exception)
               {
                  // ignored exception
               }
            }
            return path;
         }
      }

      public static string Folder_NodeIcons
      {
         get {
            return Folder_Stock + "\\icons\\nodes";
         }
      }

      public static string Folder_Wav                      // von Folder_DataDir anknüpfend
      {
         get {
            return Folder_Stock + "\\wav";
         }
      }

      public static string Folder_Lists
      {
         get {
            return Folder_Stock + "\\lists";
         }
      }

      /// <summary>
      /// Anchor points Verzeichnis
      /// </summary>
      public static string Folder_Fixed
      {
         get {
            return Folder_Stock + "\\fixed";
         }
      }

      public static string Folder_NTRIP
      {
         get {
            return Folder_Stock + "\\ntrip";
         }
      }

      public static string Folder_Start
      {
         get {
            return Folder_Stock + "\\Start";
         }
      }

      public static string Folder_Configfiles                      // von Folder_DataDir anknüpfend
      {
         get {
            return Folder_EncoreApplicationData + fn_configfiles;
         }
      }

      public static string Folder_AutoSaveList                      // von Folder_DataDir anknüpfend
      {
         get {
            // Same path as Folder_Configfiles, so the auto-save list lives among the config files.
            return Folder_Configfiles;
         }
      }
   }
}
