using System;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;

public static class NetworkUtils
{
	//true -> ipv6 only, skip ipv4
	public static bool IsSupport_ipv6_only = false;

	/// <summary>
	/// Classification looks only at characters. Digits and dots give IPv4. Hex digits and colons,
	/// with at least one colon, give IPv6. Null or anything else gives -1.
	/// </summary>
	public static AddressFamily GetIpType(string ipstr)
	{
		if (ipstr != null) {
			if (Regex.IsMatch(ipstr, @"^[\d\.]+$")) {
				return AddressFamily.InterNetwork;
			} else if (Regex.IsMatch(ipstr, @"^[a-fA-F0-9:]*:[a-fA-F0-9:]*$")) {
				return AddressFamily.InterNetworkV6;
			}
		}
		return (AddressFamily)(-1);
	}

	/// <summary>
	/// 获取最优IP
	/// </summary>
	public static string GetBestIp(string host, string def_ips_str)
	{
		// A host that is already an address is returned unchanged.
		if (GetIpType(host) != (AddressFamily)(-1)) {
			return host;
		}

		string default_ip = null;

		if (def_ips_str != null) {
			var def_ips = def_ips_str.Split(new char[]{','});
			if (def_ips.Length > 0) {
				int i = UnityEngine.Random.Range(0, def_ips.Length); //随机
				default_ip = def_ips[i];
			}
		}

		// Order: a configured IP wins unless ipv6-only is set, then the first DNS result, then the
		// configured IP, then the host itself.
		if (IsSupport_ipv6_only == false && default_ip != null)  { //优先使用设定的IP
			return default_ip;
		}

		try {
			var ips = Dns.GetHostAddresses(host);
			if (ips.Length > 0) { //第一个
				return ips[0].ToString();
			}
		} catch (Exception e) {
			// DNS errors are logged and swallowed so the fallbacks below still apply.
			Console.WriteLine("GetBestIp, host:{0}, error:{1}", host, e.ToString());
		}

		if (default_ip != null) //使用设定的IP
			return default_ip;
		return host; //不替换
	}

	/// <summary>
	/// 获取域名对应的最适合Ip，然后替换自动生成url，并设置host
	/// </summary>
	public static string ReplaceHost2Ip(string url, string default_ips, out string host)
	{
		host = GetHostNameByUrl(url);
		if (host == null) {
			Console.WriteLine("ReplaceHost2Ip, GetHostNameByUrl failed! url:{0}", url);
			return url;
		}
		string ip = GetBestIp(host, default_ips);

		//IPv6格式, 加上[]
		if (GetIpType(ip) == AddressFamily.InterNetworkV6) {
			ip = "[" + ip + "]";
		}
		int at = url.IndexOf("://") + 3;
		return url.Remove(at, host.Length).Insert(at, ip);
	}

	public static string GetHostNameByUrl(string url)
	{
		return DnsUtils.GetDomainFromUrl(url);
	}
}
