/*
 * Parameterless callback signature used to signal that the user pages have changed.
 */
namespace BeldaTia.Common.Interfaces
{
    public delegate void UserPagesChanged();
}
