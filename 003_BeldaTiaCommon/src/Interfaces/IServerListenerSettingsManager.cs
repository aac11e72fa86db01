/*
 * Returns the server listener settings; SaveSettings takes no argument.
 */
using BeldaTia.Common.Data;

namespace BeldaTia.Common.Interfaces
{
    public interface IServerListenerSettingsManager
    {
        ServerListenerSettings GetSettings();

        void SaveSettings();
    }
}
