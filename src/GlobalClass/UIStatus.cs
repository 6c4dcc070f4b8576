/*
 * Names the user interface states for download, device and firmware upgrade conditions, with
 * implicit integer values counting from zero in declaration order.
 */
namespace GlobalClass
{
    internal enum UIStatus
    {
        FTP_DOWNLOAD,
        DOWNLOAD_FAILED,
        NORMAL,
        DEVICE_ERROR,
        DEVICE_PLUG,
        UPGRADE_FW,
        UPGRADE_FW_FINISH,
        UPGRADE_FW_FAILED,
        /// <summary>
        /// UPGRADE_FW_ING is 8, so each UPGRADE_FW_ING_n below equals 8 plus n, ending at 28;
        /// inserting a member above shifts every later value.
        /// </summary>
        UPGRADE_FW_ING,
        UPGRADE_FW_ING_1,
        UPGRADE_FW_ING_2,
        UPGRADE_FW_ING_3,
        UPGRADE_FW_ING_4,
        UPGRADE_FW_ING_5,
        UPGRADE_FW_ING_6,
        UPGRADE_FW_ING_7,
        UPGRADE_FW_ING_8,
        UPGRADE_FW_ING_9,
        UPGRADE_FW_ING_10,
        UPGRADE_FW_ING_11,
        UPGRADE_FW_ING_12,
        UPGRADE_FW_ING_13,
        UPGRADE_FW_ING_14,
        UPGRADE_FW_ING_15,
        UPGRADE_FW_ING_16,
        UPGRADE_FW_ING_17,
        UPGRADE_FW_ING_18,
        UPGRADE_FW_ING_19,
        UPGRADE_FW_ING_20
    }
}
