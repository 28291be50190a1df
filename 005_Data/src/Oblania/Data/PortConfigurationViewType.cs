/*
 * Names the port configuration views, each tagged with an ExtendedDescription text. Values count
 * from 0 in declaration order: GroupAdderView is 0 and SceneBuilderGroupsOnlyView is 8.
 */
using Oblania.Data.Entities;

namespace Oblania.Data
{
    public enum PortConfigurationViewType
    {
        [ExtendedDescription("Group Adder View")]
        GroupAdderView,
        [ExtendedDescription("Trigger Setup View")]
        TriggerSetupView,
        [ExtendedDescription("Output Setup View")]
        OutputSetupView,
        [ExtendedDescription("Photocell View")]
        PhotocellView,
        [ExtendedDescription("Emergency Mode View")]
        EmergencyModeView,
        /// <summary>
        /// This description reads "0-10V + CC View", which differs from the member name.
        /// </summary>
        [ExtendedDescription("0-10V + CC View")]
        GangedOutputView,
        [ExtendedDescription("Keypad Selector View")]
        KeypadSelectorView,
        [ExtendedDescription("AutomatedDemandResponseView")]
        ADRView,
        [ExtendedDescription("Scene Builder Groups Only")]
        SceneBuilderGroupsOnlyView
    }
}
