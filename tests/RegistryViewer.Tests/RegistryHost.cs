using System;
using System.IO;
using System.Threading;
using IcePack;

namespace RegistryViewer.Tests
{
    /// <summary>
    /// A registry stand-in loaded with its sample, in a communicator of its own on a loopback port
    /// of its own, and an AdminPrx to it from another communicator.
    /// </summary>
    public sealed class RegistryHost : IDisposable
    {
        private static int nextPort = 12100;

        public readonly string endpoints;
        public readonly Ice.Communicator server = new Ice.Communicator();
        public readonly Ice.Communicator client = new Ice.Communicator();
        public readonly AdminPrx admin;

        public RegistryHost()
        {
            endpoints = "tcp -h localhost -p " + Interlocked.Increment(ref nextPort);
            Ice.ObjectAdapter adapter = server.createObjectAdapterWithEndpoints("IcePack.Registry", endpoints);
            adapter.add(new IcePackRegistry.Registry(server, endpoints, sample), "IcePack/Admin");
            adapter.activate();
            admin = AdminPrxHelper.checkedCast(client.stringToProxy("IcePack/Admin:" + endpoints));
        }

        public static string sample
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.registry"); }
        }

        public void Dispose()
        {
            client.destroy();
            server.destroy();
        }
    }
}
