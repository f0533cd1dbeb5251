/// <summary>
/// Achievement ids of the games service, in the order of eACHIEVEMENT_TAGS.
/// </summary>
public static class GSConfig
{
    /// <summary>
    /// Each constant's number matches its id's suffix, padded to two digits, so ACH_1 holds
    /// achievement_01 and ACH_10 holds achievement_10.
    /// </summary>
    public const string ACH_1 = "achievement_01";
    public const string ACH_2 = "achievement_02";
    public const string ACH_3 = "achievement_03";
    public const string ACH_4 = "achievement_04";
    public const string ACH_5 = "achievement_05";
    public const string ACH_6 = "achievement_06";
    public const string ACH_7 = "achievement_07";
    public const string ACH_8 = "achievement_08";
    public const string ACH_9 = "achievement_09";
    public const string ACH_10 = "achievement_10";
    public const string ACH_11 = "achievement_11";
    public const string ACH_12 = "achievement_12";
    public const string ACH_13 = "achievement_13";
    public const string ACH_14 = "achievement_14";
    /// <summary>
    /// ACH_15 is the last of fifteen ids, so any later achievement needs a new constant after it.
    /// </summary>
    public const string ACH_15 = "achievement_15";
}
