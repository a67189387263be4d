/*
 * Derives an admin host name and an organisation name from the dot-separated labels of an app
 * address.
 */
namespace ZalvoTia.Utilities;

public static class DorronorNameConverter
{
    public static string GetCapFromAppAddress(string appAddress)
    {
        var parts = appAddress.Split('.');
        if (parts.Length >= 2)
        {
            // "acme.app.example.com" becomes "acme.admin.example.com"; an address with no dot is
            // returned as is.
            parts[1] = "admin";
        }
        else
        {
            return appAddress;
        }
        return string.Join(".", parts);
    }

    public static string GetOrgNameFromAppAddress(string appAddress)
    {
        if (Uri.TryCreate(appAddress, UriKind.Absolute, out var uri) && !string.IsNullOrEmpty(uri.Host))
        {
            var parts = uri.Host.Split('.');
            return parts[0];
        }

        return "undefined";
    }
}
