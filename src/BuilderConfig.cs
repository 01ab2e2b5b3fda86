/// <summary>
/// The build's settings: app, version, channel (ly, 联运), area and language.
/// </summary>
public static class BuilderConfig
{
    public static string app_name = "game";
    public static string app_id_prefix = "com.example.";
    public static string area_id = "cn";
    public static string lang_id = "cn";
    public static string ly_name = "official";
    public static string ly_name_id;
    public static string local_version = "1.0.0";
    public static string app_ext = ".apk";
    public static string os_name = "android";

    /// <summary>
    /// Fills the settings derived from the others; ly_name_id is the channel's key in the
    /// server config, e.g. "official-android".
    /// </summary>
    public static void Init()
    {
        ly_name_id = ly_name + "-" + os_name;
    }

    public static string GetAppId()
    {
        return app_id_prefix + app_name;
    }

    /// <summary>
    /// "1.0.0-official"
    /// </summary>
    public static string GetVersionAndLianYun()
    {
        return local_version + "-" + ly_name;
    }

    /// <summary>
    /// The installer's file name for a version, e.g. "game_official_1.2.0.apk".
    /// </summary>
    public static string GetAppBinName(string ver)
    {
        return app_name + "_" + ly_name + "_" + ver + app_ext;
    }
}
