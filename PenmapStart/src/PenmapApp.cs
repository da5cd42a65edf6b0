// ProjectNewControl.cs and ProjectSyncControl.cs import the namespace PenmapApp and use nothing
// from it; it is declared here so that the import resolves.
namespace PenmapApp
{
}
