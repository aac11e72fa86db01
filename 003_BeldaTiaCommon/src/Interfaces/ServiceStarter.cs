/*
 * Restarts one service; ServiceStarterFactory makes one for each BeldaTiaService value.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface ServiceStarter
    {
        void Restart();
    }
}
