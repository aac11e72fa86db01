/*
 * Callback type taking a task id and an untyped payload, returning nothing.
 */
namespace BeldaTia.Common
{
    public delegate void TriggerAction(int taskId, object obj);
}
