/*
 * Adds the "DorronorConfig" section: the office values that the service writes under the
 * DorronorBoot registry key (read on Windows only), and the addresses of the machine's operational
 * network interfaces. A failed read leaves its values out, so building configuration never fails.
 */
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Extensions.Configuration;
using Microsoft.Win32;

namespace ZalvoTia.Configuration;

public static class DorronorConfigurationExtensions
{
    public static IConfigurationBuilder AddDorronorConfiguration(this IConfigurationBuilder builder)
    {
        return builder.Add(new DorronorConfigurationSource());
    }

    private sealed class DorronorConfigurationSource : IConfigurationSource
    {
        public IConfigurationProvider Build(IConfigurationBuilder builder) => new DorronorConfigurationProvider();
    }

    private sealed class DorronorConfigurationProvider : ConfigurationProvider
    {
        private const string Section = "DorronorConfig";
        private static readonly string[] RegistryValueNames =
            ["OrganizationName", "OfficeName", "OfficeId", "WorkstationNum", "DorronorUid"];

        public override void Load()
        {
            var data = new Dictionary<string, string?>(StringComparer.OrdinalIgnoreCase);
            if (OperatingSystem.IsWindows())
            {
                try
                {
                    using var key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Talriren\DorronorBoot");
                    foreach (var name in RegistryValueNames)
                    {
                        if (key?.GetValue(name) is { } value)
                        {
                            data[$"{Section}:{name}"] = value.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                    // No readable key means no office values.
                }
            }

            try
            {
                int ipIndex = 0, macIndex = 0;
                foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (networkInterface.OperationalStatus != OperationalStatus.Up ||
                        networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                    {
                        continue;
                    }

                    var mac = networkInterface.GetPhysicalAddress().ToString();
                    if (mac.Length > 0)
                    {
                        data[$"{Section}:MacAddresses:{macIndex++}"] = mac;
                    }

                    foreach (var address in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork)
                        {
                            data[$"{Section}:IpAddresses:{ipIndex++}"] = address.Address.ToString();
                        }
                    }
                }
            }
            catch (NetworkInformationException)
            {
                // Addresses are optional tags.
            }

            Data = data;
        }
    }
}
