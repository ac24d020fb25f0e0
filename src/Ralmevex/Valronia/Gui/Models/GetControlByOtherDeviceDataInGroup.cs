/*
 * Carries two alert strings as settable properties with no logic of their own, so each value is
 * returned exactly as the populating code assigned it.
 */
namespace Ralmevex.Valronia.Gui.Models
{
    public class GetControlByOtherDeviceDataInGroup
    {
        /// <summary>
        /// BelongMemberOnOtherServiceNoOnAcessControlAlert
        /// </summary>
        public string BelongMemberOnOtherServiceNoOnAcessControlAlert { get; set; }

        /// <summary>
        /// BelongMemberOnOtherServiceNoOffAcessControlAlert
        /// </summary>
        public string BelongMemberOnOtherServiceNoOffAcessControlAlert { get; set; }
    }
}
