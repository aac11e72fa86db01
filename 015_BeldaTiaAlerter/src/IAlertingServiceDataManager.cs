/*
 * Contract for loading and saving AlertingServiceData, where Load takes an untyped state object.
 */
namespace BeldaTia.Alerter
{
    public interface IAlertingServiceDataManager
    {
        void Load(object state);

        void Save(AlertingServiceData data);
    }
}
