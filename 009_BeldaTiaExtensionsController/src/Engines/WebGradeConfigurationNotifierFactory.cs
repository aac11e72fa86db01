/*
 * Contract supplying two WebGradeConfigurationNotifier instances, a first and a second.
 */
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Engines
{
    internal interface WebGradeConfigurationNotifierFactory
    {
        WebGradeConfigurationNotifier GetFirstInstance();

        WebGradeConfigurationNotifier GetSecondInstance();
    }
}
