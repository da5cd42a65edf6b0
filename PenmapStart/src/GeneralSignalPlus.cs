/*
 * Lists the launcher's signal kinds: project actions, then request and synchronise pairs for map
 * packs, templates and background maps. No member has an explicit value, so each takes its
 * position from 0, and inserting one renumbers those after it.
 */
namespace PenmapStart
{
    /// <summary>
    /// The launcher's own signals, sent through MainForm.SendGeneralSignalPlus.
    /// </summary>
    public enum GeneralSignalPlus
    {
        CreateControlInfoPanel,
        AddControlToProjectPanel,
        DownloadProject,
        UploadProject,
        DownloadFile,
        UploadFile,
        Synchronize,
        DeleteProject,
        StartProject,
        CreateProject,
        Properties,
        RequestMapPacksToSync,
        SynchroniseMapPacks,
        RequestTemplatesToSync,
        SynchroniseTemplates,
        RequestBackgroundMapsToSync,
        SynchroniseBackgroundMaps
    }
}
