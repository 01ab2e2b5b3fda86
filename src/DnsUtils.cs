/*
 * Extracts the host from an http-style URL and resolves it through DNS, returning its addresses as
 * one comma-separated string.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Net;


public static class DnsUtils {
    public static string GetDomainFromUrl(string url)
    {
        var match = Regex.Match(url, @"(?<=://)[-_a-zA-Z\.0-9]+");
        return match.Success ? match.Value : null;
    }

    public static string GetIpsFromUrl(string url)
    {
        if (!url.StartsWith("http"))
            return string.Empty;

        string ips = null;
        var host = GetDomainFromUrl(url);

        if (host != null)
        {
            try
            {
                IPAddress[] ipAddress = Dns.GetHostAddresses(host);

                if (ipAddress.Length > 0)
                {
                    ips = string.Join(",", Array.ConvertAll(ipAddress, delegate(IPAddress ip) { return ip.ToString(); }));

                }
            }
            catch (Exception exception)
            {
                // Exceptions the handler accepts become the returned text; others are rethrown.
                if (!MyExpception.HandleException(exception)){
                    throw;
                }
                ips = exception.ToString();
            }
        }

        // Null when no host matched or DNS returned no addresses.
        return ips;
    }
}
