/*
 * Lists the kinds of file entry: indicator, system, library or folder, numbered zero to three.
 */
namespace GarsaVik.Client.ViewModel.Programming.Common
{
    public enum FileType
    {
        Indicator = 0,

        System = 1,

        Library = 2,

        Folder = 3
    }
}
