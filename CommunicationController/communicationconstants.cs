/*
 * Numbers codeplug sections from zero; later members take 1, 2 and 3.
 */
namespace CommunicationController{
    public enum CommCtnl_BCodeplug_Section_E
    {
        BCP_MODEL_DEFINITION_SECTION = 0,
        BCP_ALL_RADIO_WIDE_SECTION,
        BCP_ALL_EACH_CHANNEL_SECTION,
        BCP_ALL_RADIO_INDIVIDUAL_SECTION,
    }
}
