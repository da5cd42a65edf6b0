using System;
using System.IO;
using PEFolders;

namespace penmapcore.net
{
  /// <summary>
  /// Backup, restore and reset of the preferences: the settings and configfiles folders.
  /// A backup goes to "backup\settings" and "backup\configfiles"; the original backup (taken
  /// once, the state the program was installed with) goes to "origback\...".
  /// </summary>
  public class CopyTools
  {
    /// <summary>
    /// Copies the settings and configfiles folders into the backup (with original, into the
    /// original backup), replacing what the backup held.
    /// </summary>
    public void DoFullBackup(bool original)
    {
      try
      {
        Mirror(PE_folders.Folder_Settings, original ? PE_folders.Folder_OrigBackup_PM9_settings : PE_folders.Folder_Backup_settings);
        Mirror(PE_folders.Folder_Configfiles, original ? PE_folders.Folder_OrigBackup_PM9_configfiles : PE_folders.Folder_Backup_configfiles);
      }
      catch (Exception e)
      {
        primitives.diagnostic("DoFullBackup: " + e.Message);
      }
    }

    /// <summary>
    /// normal: the settings and configfiles folders become the last backup.
    /// old: the files of the last backup are copied over the present ones; files made since stay.
    /// reset: both folders become the original backup; without one the settings are emptied but for the serial file, so
    /// that the program starts with its defaults.
    /// The program restarts afterwards (the caller's exit timer), so nothing is reloaded here.
    /// </summary>
    public void DoFullRestore(CopyToolsRestoreMode mode, intaface iface)
    {
      try
      {
        switch (mode)
        {
          case CopyToolsRestoreMode.normal:
            if (Directory.Exists(PE_folders.Folder_Backup_settings)) Mirror(PE_folders.Folder_Backup_settings, PE_folders.Folder_Settings);
            if (Directory.Exists(PE_folders.Folder_Backup_configfiles)) Mirror(PE_folders.Folder_Backup_configfiles, PE_folders.Folder_Configfiles);
            break;
          case CopyToolsRestoreMode.old:
            if (Directory.Exists(PE_folders.Folder_Backup_settings)) CopyOver(PE_folders.Folder_Backup_settings, PE_folders.Folder_Settings);
            if (Directory.Exists(PE_folders.Folder_Backup_configfiles)) CopyOver(PE_folders.Folder_Backup_configfiles, PE_folders.Folder_Configfiles);
            break;
          case CopyToolsRestoreMode.reset:
            if (Directory.Exists(PE_folders.Folder_OrigBackup_PM9_settings))
            {
              Mirror(PE_folders.Folder_OrigBackup_PM9_settings, PE_folders.Folder_Settings);
            }
            else if (Directory.Exists(PE_folders.Folder_Settings))
            {
              // the serial file is the licence's, not a preference: its date counts the demo days
              foreach (string f in Directory.GetFiles(PE_folders.Folder_Settings)) if (SafePath.GetFileName(f) != SafePath.GetFileName(intaface.SerialFileName)) File.Delete(f);
              foreach (string d in Directory.GetDirectories(PE_folders.Folder_Settings)) Directory.Delete(d, true);
            }
            if (Directory.Exists(PE_folders.Folder_OrigBackup_PM9_configfiles)) Mirror(PE_folders.Folder_OrigBackup_PM9_configfiles, PE_folders.Folder_Configfiles);
            break;
        }
      }
      catch (Exception e)
      {
        primitives.diagnostic("DoFullRestore " + mode + ": " + e.Message);
      }
    }

    /// <summary>
    /// Makes the target folder hold exactly the files of the source folder (and its subfolders).
    /// </summary>
    static void Mirror(string source, string target)
    {
      if (Directory.Exists(target)) Directory.Delete(target, true);
      CopyOver(source, target);
    }

    static void CopyOver(string source, string target)
    {
      Directory.CreateDirectory(target);
      if (!Directory.Exists(source)) return;
      foreach (string file in Directory.GetFiles(source))
      {
        string dest = target + "\\" + SafePath.GetFileName(file);
        File.Copy(file, dest, true);
        File.SetLastWriteTime(dest, File.GetLastWriteTime(file));
      }
      foreach (string dir in Directory.GetDirectories(source))
      {
        CopyOver(dir, target + "\\" + SafePath.GetFileName(dir));
      }
    }
  }
}
