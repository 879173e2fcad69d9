/// <summary>
/// Builds server and store URLs from static strings. The folder properties join ServerURL with a
/// folder name, and GetMarketPrefix maps a MarketName to a store link prefix.
/// </summary>
public class MarketSettings {
    public static string[] MarketPrefixs = { "https://play.google.com/store/apps/details?id=", "https://itunes.apple.com/ru/app/", "" };

    public static string ServerURL = "http://banners-server.example/";
    public static string ConfigFolder = "config/";
    public static string BannersFolder = "banners/";
    public static string OtherAppFolder = "otherApp/";
    public static string IconFolder = "icon/";

    /// <summary>
    /// Recomputed on every read, so a later change to ServerURL or a folder string is picked up.
    /// </summary>
    static public string Config { get { return ServerURL + ConfigFolder; } }
    static public string Banners { get { return ServerURL + BannersFolder; } }
    static public string OtherApp { get { return ServerURL + OtherAppFolder; } }
    static public string Icon { get { return ServerURL + IconFolder; } }

    public static string GetMarketPrefix(MarketName market) // Мы могли бы использовать гугл/эпл/амазон но хотим контролировать это извне
    {
        switch (market) {
            case MarketName.google:
                return MarketPrefixs[0];
            case MarketName.ios:
                return MarketPrefixs[1];
            case MarketName.amazon:
                // Amazon has an empty prefix, so it returns the same empty string as an unmatched
                // market value.
                return MarketPrefixs[2];
        }
        return string.Empty;
    }
}
