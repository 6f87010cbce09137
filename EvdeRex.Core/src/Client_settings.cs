/*
 * Declares the numeric command codes passed between the service, the console and SMS clients, plus
 * the element enums for data-client commands and for connection, bridge, bus and P2P info. Each
 * command enum starts with UNKNOWN = 0, the value C# gives any enum field or variable that is
 * never set, so an unset code reads as UNKNOWN. Every enum ends with __ENUM_MAX, which by implicit
 * numbering equals the count of members before it.
 */
namespace EvdeRex.Core
{
    public enum Enum_EvdeRex_CommandConsoleToServiceCode
    {
        UNKNOWN = 0,            // THIS MUST BE 0 !!
        CODE,
        PASSWORD,
        DISCONNECT_ALL,
        DISCONNECT_SINGLE,
        REMOVE_BRIDGE,
        REMOVE_ALL_BRIDGES,
        REMOVE_P2P,
        REMOVE_ALL_P2P,
        REMOVE_BUS,
        REMOVE_ALL_BUS,
        SEND_ME_ALL,
        SERVER_INFO,
        CONNECTION_INFO,
        BUS_INFO,

        /// <summary>
        /// Takes the next value after BUS_INFO, so it is 15: UNKNOWN plus the fourteen real
        /// commands.
        /// </summary>
        __ENUM_MAX
    };

    public enum Enum_EvdeRex_CommandSMSClientToServiceCode
    {
        UNKNOWN = 0,            // THIS MUST BE 0 !!
        PASSWORD,
        SEND_SMS,
        SEND_SENDER_STATUS_UPDATE,

        __ENUM_MAX
    };

    public enum Enum_EvdeRex_CommandServiceToSMSClientCode
    {
        UNKNOWN = 0,            // THIS MUST BE 0 !!
        HELO,
        SMS_SENDING,
        SMS_SENT,
        GSM_ERROR,
        GSM_ERROR_END,
        GSM_FATAL_ERROR,
        SMS_REMAINIG_IN_QUEUE,
        TOTAL_SMS_SENT,

        /// <summary>
        /// Equals 9 here, because UNKNOWN is counted along with the eight service-to-SMS-client
        /// codes.
        /// </summary>
        __ENUM_MAX
    };

    public enum Enum_EvdeRex_CommandServiceToConsoleCode
    {
        UNKNOWN = 0,            // THIS MUST BE 0 !!
        HELO,
        ASK_PASSWORD,
        BRIDGE_ADD,
        BRIDGE_REMOVE,
        P2P_UPDATE,
        P2P_REMOVE,
        BUS_UPDATE,
        BUS_REMOVE,
        CONNECTION_UPDATED,
        CONNECTION_DESTROYED,
        REPLY_SERVER_INFO_ANS,
        REPLY_CONNECTION_INFO_ANS,
        REPLY_BUS_INFO_ANS,
        VOIP_WORKING_STATUS,
        VOIP_ACTIVITY_INFO,
        __ENUM_MAX
    };

    public enum Enum_EvdeRex_DataClientCommandElements
    {
        DEVICE_TYPE = 0,
        DEVICE_NUMBER,
        SERVER_PASSWORD,
        CALL_TYPE,
        CONNECTION_TYPE,
        NUMBER_TO_CALL,
        PIN_CODE,
        SECURITY_CODE,

        /// <summary>
        /// These elements start at 0 and have no UNKNOWN entry, so __ENUM_MAX is 8, exactly the
        /// number of elements from DEVICE_TYPE to SECURITY_CODE.
        /// </summary>
        __ENUM_MAX
    };

    public enum Enum_EvdeRex_ConnectionInfoElements
    {
        ID_PHONE = 0,
        TIME,
        NAME,
        CALLER_PHONE,
        REQUEST_MODE,

        __ENUM_MAX
    };
    public enum Enum_EvdeRex_BridgeInfoElements
    {
        ID_PHONE = 0,
        TIME,
        CALLER_PHONE,
        CALLED_PHONE,

        __ENUM_MAX
    };
    public enum Enum_EvdeRex_BUSInfoElements
    {
        NAME_ID = 0,
        TIME,
        GUESTS_NUMBER,

        __ENUM_MAX
    };
    public enum Enum_EvdeRex_P2PInfoElements
    {
        TIME = 0,
        CALLER_PHONE,
        CALLED_PHONE,
        IP,

        __ENUM_MAX
    };
   
}
