/*
 * Holds one update's location and name as two settable strings, both assigned by the constructor.
 */
namespace BeldaTia.ExtensionsController
{
    class UpdateJob
    {
        public string UpdateLocation { get; set; }
        public string UpdateName { get; set; }

        public UpdateJob(string updateLocation, string updateName)
        {
            this.UpdateLocation = updateLocation;
            this.UpdateName = updateName;
        }
    }
}
