/*
 * Declares how a folder of files is maintained: erasing a single file and setting up regular
 * maintenance.
 */
namespace BeldaTia.Core
{
    public interface IFolderFilesMaintainer
    {
        void Erase(string file);

        void ConfigureRegularMaintainance(); 
    }
}
