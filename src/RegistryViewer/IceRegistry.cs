using System.Collections.Generic;

namespace RegistryViewer
{
    /// <summary>
    /// The registry itself: it reads the names of the nodes, servers and adapters that the tree
    /// shows, and its own host and port from its internal adapter's endpoints.
    /// </summary>
    class IceRegistry : IceRegistryItem
    {
        public static string[] nodes;
        public static string[] servers;
        public static string[] adapters;
        public static Dictionary<string, string> nodeEndpointsTable;

        public string hostName;
        public string host;
        public string port;
        public string internalEndpoints;

        public IceRegistry(string registryName, IcePack.AdminPrx admin)
            : base(registryName)
        {
            adminPrx = admin;
            nodeEndpointsTable = new Dictionary<string, string>();
            lock (adminPrx)
            {
                nodes = adminPrx.getAllNodeNames();
                servers = adminPrx.getAllServerNames();
                adapters = adminPrx.getAllAdapterIds();
                internalEndpoints = adminPrx.getAdapterEndpoints("IcePack.Registry.Internal");
            }
            hostName = Utils.Net.getHostName(internalEndpoints);
            host = Utils.Net.getHost(internalEndpoints);
            port = Utils.Net.getPort(internalEndpoints);
        }

        public override void accept(Presenter presenter)
        {
            presenter.visit(this);
        }
    }
}
