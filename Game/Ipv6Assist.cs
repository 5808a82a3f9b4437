using System;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Resolves a server host before a socket is made, so that the socket gets the address family of
/// the address it connects to (an IPv6-only network has no IPv4 address for the host).
/// </summary>
public static class Ipv6Assist
{
    /// <summary>
    /// sHost is an IP address or a host name; an IPv4 address is preferred when the host has both.
    /// When the host can't be resolved, sIP is "" and eFamily InterNetwork. sPort is not needed to
    /// resolve and is ignored.
    /// </summary>
    public static void getIPType(string sHost, string sPort, out string sIP, out AddressFamily eFamily)
    {
        sIP = string.Empty;
        eFamily = AddressFamily.InterNetwork;
        if (string.IsNullOrEmpty(sHost))
        {
            return;
        }

        IPAddress vAddress;
        if (IPAddress.TryParse(sHost.Trim(), out vAddress))
        {
            sIP = vAddress.ToString();
            eFamily = vAddress.AddressFamily;
            return;
        }

        IPAddress[] vAddresses;
        try
        {
            vAddresses = Dns.GetHostAddresses(sHost.Trim());
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError("Can't resolve host " + sHost + ": " + e.Message);
            return;
        }

        IPAddress vFound = null;
        for (int i = 0; i < vAddresses.Length; ++i)
        {
            if (vAddresses[i].AddressFamily == AddressFamily.InterNetwork)
            {
                vFound = vAddresses[i];
                break;
            }
            if (null == vFound && vAddresses[i].AddressFamily == AddressFamily.InterNetworkV6)
            {
                vFound = vAddresses[i];
            }
        }

        if (null != vFound)
        {
            sIP = vFound.ToString();
            eFamily = vFound.AddressFamily;
        }
    }
}
