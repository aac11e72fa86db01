/*
 * Forwards online-lookup changes to both WebGrade instances. It gets them once from the shared
 * factory, so both instances receive the same value.
 */
using System.ComponentModel.Composition;
using BeldaTia.Common.Interfaces;

namespace BeldaTia.ExtensionsController.Engines
{
    [Export(typeof(WebGradeConfigurationNotifier))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    internal class WebGradeStateNotifier : WebGradeConfigurationNotifier
    {

        WebGradeConfigurationNotifier firstInstance;
        WebGradeConfigurationNotifier secondInstance;

        [ImportingConstructor]
        public WebGradeStateNotifier(WebGradeConfigurationNotifierFactory factory)
        {
            firstInstance = factory.GetFirstInstance();
            secondInstance = factory.GetSecondInstance();
        }

        /// <summary>
        /// The first instance is updated before the second; an exception from the first leaves the
        /// second unchanged.
        /// </summary>
        public void SetOnlineLookupState(bool isEnabled)
        {
            firstInstance.SetOnlineLookupState(isEnabled);
            secondInstance.SetOnlineLookupState(isEnabled);
        }
    }
}
