/*
 * Answers IsIsaTmgInstalled as a bool, with no input.
 */
namespace BeldaTia.Common.Interfaces
{
    public interface ITmgHelper
    {
        bool IsIsaTmgInstalled();
    }
}
