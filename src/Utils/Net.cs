/*
 * Pulls the -h and -p values out of the first endpoint of an endpoint string, the part before any
 * ':'. A missing option, or one with no value after it, gives an empty string. getHost returns the
 * first IPv4 address of that host, or null if it has none.
 */
using System.Net;
using System.Net.Sockets;

namespace Utils
{
    /// <summary>
    /// Reads the host and port of the first endpoint of an endpoint string such as
    /// "tcp -h host -p 12000".
    /// </summary>
    class Net
    {
        public static string getHost(string endpoints)
        {
            foreach (IPAddress address in Dns.GetHostAddresses(option(endpoints, "-h")))
            {
                if (address.AddressFamily == AddressFamily.InterNetwork)
                    return address.ToString();
            }
            return null;
        }

        public static string getHostName(string endpoints)
        {
            return Dns.GetHostEntry(option(endpoints, "-h")).HostName;
        }

        public static string getPort(string endpoints)
        {
            return option(endpoints, "-p");
        }

        static string option(string endpoints, string name)
        {
            // For "tcp -h reg -p 12000:tcp -p 1", the words are tcp, -h, reg, -p, 12000, so "-p"
            // at index 3 gives "12000".
            string[] words = endpoints.Split(':')[0].Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
            int index = System.Array.IndexOf(words, name);
            return index >= 0 && index + 1 < words.Length ? words[index + 1] : "";
        }
    }
}
