/// <summary>
/// PlayerPrefs key names of the game's own, beside those in GlobalVariables.
/// </summary>
public static class Mygameprefs
{
    /// <summary>
    /// Holds "false" once a level has been finished or failed.
    /// </summary>
    public const string Is_GameNew = "IsGameNew";
}
