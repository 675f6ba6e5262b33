/*
 * Exercises the Admin proxy against a registry from a new RegistryHost per fact. xUnit builds this
 * class once for each fact, so every test starts from the sample registry, and Dispose destroys
 * both communicators afterwards. The facts cover the read-only queries, server and node control,
 * deployment from a pipe-separated application file, object registration, checked and unchecked
 * casts with facets, the user exceptions for unknown names, failures once the registry is
 * unreachable or shut down, and a collocated call path. Within a fact the calls change the
 * registry in order, so later assertions depend on earlier calls.
 */
using System;
using System.IO;
using IcePack;
using Xunit;

namespace RegistryViewer.Tests
{
    /// <summary>
    /// The generated Admin client code over TCP against the registry stand-in.
    /// </summary>
    public class AdminTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own host, whose constructor takes the next loopback port, so
        /// tests share neither registry state nor a listening socket.
        /// </summary>
        private readonly RegistryHost host = new RegistryHost();
        private readonly AdminPrx admin;

        public AdminTests()
        {
            // Reuses the host's proxy, which the host obtained with checkedCast after activating
            // its adapter.
            admin = host.admin;
        }

        public void Dispose()
        {
            // Destroys the client communicator and then the server communicator, so no host's port
            // or threads outlive its test.
            host.Dispose();
        }

        [Fact]
        public void QueriesAnswerFromTheRegistryState()
        {
            // Name lists are compared in order: nodes and servers sorted, and adapters with the
            // registry's internal adapter first, then the node adapters, then the server adapters.
            Assert.Equal(new[] { "alpha", "beta" }, admin.getAllNodeNames());
            Assert.Equal(new[] { "Clock", "Hello", "Printer" }, admin.getAllServerNames());
            Assert.Equal(new[] { "IcePack.Registry.Internal", "IcePack.Node-alpha", "IcePack.Node-beta",
                                 "Clock.Adapter", "Hello.Adapter", "Printer.Adapter" }, admin.getAllAdapterIds());
            // The internal adapter reports the endpoints the host chose at run time, while node
            // and server adapters report the fixed endpoints of the sample.
            Assert.Equal(host.endpoints, admin.getAdapterEndpoints("IcePack.Registry.Internal"));
            Assert.Equal("tcp -h localhost -p 12002", admin.getAdapterEndpoints("IcePack.Node-beta"));
            Assert.Equal("tcp -h localhost -p 12012", admin.getAdapterEndpoints("Printer.Adapter"));

            ServerDescription d = admin.getServerDescription("Printer");
            Assert.Equal("beta", d.node);
            Assert.Equal("printer.xml", d.descriptor);
            Assert.Equal("/opt/demo/bin/printer", d.path);
            Assert.Equal("/var/spool/printer", d.pwd);
            Assert.Equal(new[] { "release" }, d.targets);
            Assert.Equal(new[] { "-q", "--copies=1" }, d.args);
            Assert.Equal(new[] { "LANG=C", "PAPER=a4" }, d.envs);

            // Hello starts Active with a positive pid, while Clock starts Inactive and reports pid
            // 0.
            Assert.Equal(ServerState.Active, admin.getServerState("Hello"));
            Assert.True(admin.getServerPid("Hello") > 0);
            Assert.Equal(ServerState.Inactive, admin.getServerState("Clock"));
            Assert.Equal(0, admin.getServerPid("Clock"));
            Assert.Equal(ServerActivation.OnDemand, admin.getServerActivation("Clock"));
        }

        [Fact]
        public void ServerAndNodeControlChangeTheirState()
        {
            // A successful startServer returns true and leaves the server Active with a positive
            // pid; stopServer returns nothing and leaves it Inactive.
            Assert.True(admin.startServer("Clock"));
            Assert.Equal(ServerState.Active, admin.getServerState("Clock"));
            Assert.True(admin.getServerPid("Clock") > 0);
            admin.stopServer("Clock");
            Assert.Equal(ServerState.Inactive, admin.getServerState("Clock"));

            admin.setServerActivation("Clock", ServerActivation.Manual);
            Assert.Equal(ServerActivation.Manual, admin.getServerActivation("Clock"));

            // The test expects SIGUSR1 to leave Hello Active and SIGTERM to make it Inactive.
            admin.sendSignal("Hello", "SIGUSR1");
            Assert.Equal(ServerState.Active, admin.getServerState("Hello"));
            admin.sendSignal("Hello", "SIGTERM");
            Assert.Equal(ServerState.Inactive, admin.getServerState("Hello"));

            // writeMessage prints on the console of the process serving the registry, which is
            // this test process. The writers are swapped to capture that output and restored in
            // finally, so a failed call cannot leave the process-wide console redirected.
            TextWriter stdout = Console.Out, stderr = Console.Error;
            StringWriter outText = new StringWriter(), errText = new StringWriter();
            try
            {
                Console.SetOut(outText);
                Console.SetError(errText);
                admin.writeMessage("Printer", "to stdout", AdminStreamType.STDOUT);
                admin.writeMessage("Printer", "to stderr", AdminStreamType.STDERR);
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetError(stderr);
            }
            // Each message is prefixed with the server name and a colon; Trim drops the trailing
            // newline.
            Assert.Equal("Printer: to stdout", outText.ToString().Trim());
            Assert.Equal("Printer: to stderr", errText.ToString().Trim());

            Assert.True(admin.pingNode("alpha"));
            // Clock is started on alpha before alpha goes down. After that, calls about alpha's
            // servers raise NodeUnreachableException, while Printer on beta still answers.
            admin.startServer("Clock");
            admin.shutdownNode("alpha");
            Assert.False(admin.pingNode("alpha"));
            Assert.True(admin.pingNode("beta"));
            Assert.Throws<NodeUnreachableException>(() => admin.getServerState("Clock"));
            Assert.Throws<NodeUnreachableException>(() => admin.startServer("Hello"));
            Assert.Equal(ServerState.Inactive, admin.getServerState("Printer"));
        }

        [Fact]
        public void DeploymentAddsAndRemovesServersAndApplications()
        {
            admin.addServer("beta", "Echo", "/opt/echo", "/opt/lib", "echo.xml", new[] { "t1" });
            Assert.Contains("Echo", admin.getAllServerNames());
            Assert.Equal("beta", admin.getServerDescription("Echo").node);
            // A second server with a taken name, and a server on a node the registry does not
            // know, both raise DeploymentException.
            Assert.Throws<DeploymentException>(() => admin.addServer("beta", "Echo", "", "", "", new string[0]));
            Assert.Throws<DeploymentException>(() => admin.addServer("gamma", "Other", "", "", "", new string[0]));
            admin.removeServer("Echo");
            Assert.DoesNotContain("Echo", admin.getAllServerNames());

            // The application file holds one record per line, and the first pipe-separated field
            // names the kind: node, server or adapter. The server record places Store on the new
            // gamma node, and the test expects it to come up Active.
            string file = Path.GetTempFileName();
            try
            {
                File.WriteAllLines(file, new[] {
                    "node|gamma|tcp -h localhost -p 12003",
                    "server|Store|gamma|/opt/store|/tmp|store.xml|||A=1|Manual|Active",
                    "adapter|Store.Adapter|tcp -h localhost -p 12013" });
                admin.addApplication(file, new string[0]);
                Assert.Contains("gamma", admin.getAllNodeNames());
                Assert.Equal(ServerState.Active, admin.getServerState("Store"));
                Assert.Equal("tcp -h localhost -p 12013", admin.getAdapterEndpoints("Store.Adapter"));
                // Adding the same file twice raises DeploymentException, as do removing it twice
                // and adding a path that does not exist.
                Assert.Throws<DeploymentException>(() => admin.addApplication(file, new string[0]));

                // Removing the application takes away everything it added: gamma leaves the node
                // list, and Store and its adapter raise their not-exist exceptions.
                admin.removeApplication(file);
                Assert.Equal(new[] { "alpha", "beta" }, admin.getAllNodeNames());
                Assert.Throws<ServerNotExistException>(() => admin.getServerState("Store"));
                Assert.Throws<AdapterNotExistException>(() => admin.getAdapterEndpoints("Store.Adapter"));
                Assert.Throws<DeploymentException>(() => admin.removeApplication(file));
            }
            finally
            {
                File.Delete(file);
            }
            Assert.Throws<DeploymentException>(() => admin.addApplication("/no/such/file", new string[0]));
        }

        [Fact]
        public void ObjectsAreAddedOnceAndRemovedOnce()
        {
            // The object to register is built from a stringified proxy of the client communicator.
            Ice.ObjectPrx obj = host.client.stringToProxy("Hello/Greeter:tcp -h localhost -p 12010");
            admin.addObject(obj);
            // The second add fails with or without a type, so both add calls check the same set of
            // registered objects; after a remove, adding with a type succeeds again.
            Assert.Throws<ObjectExistsException>(() => admin.addObject(obj));
            Assert.Throws<ObjectExistsException>(() => admin.addObjectWithType(obj, "::Demo::Greeter"));
            admin.removeObject(obj);
            // The IcePack namespace is spelled out because Ice has its own
            // ObjectNotExistException, which this file expects below for a missing Ice object.
            Assert.Throws<IcePack.ObjectNotExistException>(() => admin.removeObject(obj));
            admin.addObjectWithType(obj, "::Demo::Greeter");
            admin.removeObject(obj);
        }

        [Fact]
        public void CastsCheckTheTypeAndTheFacet()
        {
            Ice.ObjectPrx prx = host.client.stringToProxy("IcePack/Admin:" + host.endpoints);
            Assert.NotNull(AdminPrxHelper.checkedCast(prx));
            // checkedCast with an unknown facet returns null, but uncheckedCast with that facet
            // yields a proxy whose first call raises FacetNotExistException.
            Assert.Null(AdminPrxHelper.checkedCast(prx, "other"));
            AdminPrx facet = AdminPrxHelper.uncheckedCast(prx, "other");
            Assert.Throws<Ice.FacetNotExistException>(() => facet.getAllNodeNames());
            Assert.Equal(new[] { "alpha", "beta" }, AdminPrxHelper.uncheckedCast(prx).getAllNodeNames());

            Ice.ObjectPrx missing = host.client.stringToProxy("IcePack/Missing:" + host.endpoints);
            // An identity with no servant raises Ice.ObjectNotExistException both from checkedCast
            // and from the first call on an unchecked proxy.
            Assert.Throws<Ice.ObjectNotExistException>(() => AdminPrxHelper.checkedCast(missing));
            Assert.Throws<Ice.ObjectNotExistException>(() => AdminPrxHelper.uncheckedCast(missing).getAllNodeNames());
        }

        [Fact]
        public void UnknownNamesNodeDownAndBadSignalRaiseTheirExceptions()
        {
            // Each kind of unknown name raises its own exception: server, node or adapter.
            Assert.Throws<ServerNotExistException>(() => admin.getServerDescription("Nobody"));
            Assert.Throws<ServerNotExistException>(() => admin.stopServer("Nobody"));
            Assert.Throws<NodeNotExistException>(() => admin.pingNode("gamma"));
            Assert.Throws<NodeNotExistException>(() => admin.shutdownNode("gamma"));
            Assert.Throws<AdapterNotExistException>(() => admin.getAdapterEndpoints("Nobody.Adapter"));
            // An unknown signal name raises BadSignalException and leaves the server running.
            Assert.Throws<BadSignalException>(() => admin.sendSignal("Hello", "SIGNOPE"));
            Assert.Equal(ServerState.Active, admin.getServerState("Hello"));
            // With beta down, calls about its server Printer raise NodeUnreachableException,
            // removeServer included.
            admin.shutdownNode("beta");
            Assert.Throws<NodeUnreachableException>(() => admin.writeMessage("Printer", "x", AdminStreamType.STDOUT));
            Assert.Throws<NodeUnreachableException>(() => admin.removeServer("Printer"));
        }

        [Fact]
        public void AnUnreachableOrShutDownRegistryFailsTheCall()
        {
            // The test expects nothing to listen on port 1, so operations with and without a
            // result both fail with a socket exception.
            AdminPrx nowhere = AdminPrxHelper.uncheckedCast(host.client.stringToProxy("IcePack/Admin:tcp -h localhost -p 1"));
            Assert.Throws<Ice.SocketException>(() => nowhere.getAllNodeNames());
            Assert.Throws<Ice.SocketException>(() => nowhere.startServer("Hello"));

            // waitForShutdown blocks until the server communicator has shut down, so the next
            // calls cannot race the shutdown.
            admin.shutdown();
            host.server.waitForShutdown();
            Assert.Throws<Ice.SocketException>(() => admin.getAllServerNames());
            Assert.Throws<Ice.SocketException>(() => admin.ice_ping());
        }

        [Fact]
        public void ACollocatedRegistryIsCalledDirectly()
        {
            // A fresh communicator holds both the servant and the proxy, so calls go to the
            // servant in-process.
            Ice.Communicator communicator = new Ice.Communicator();
            try
            {
                // The adapter is never activated: no socket serves it, so only the collocated
                // delegate can reach the servant.
                Ice.ObjectAdapter adapter = communicator.createObjectAdapterWithEndpoints("IcePack.Registry", "tcp -h localhost -p 1");
                // RegistryHost.sample names sample.registry beside the test binaries, so this
                // registry starts with the same nodes and servers as the TCP ones.
                Ice.ObjectPrx prx = adapter.add(new IcePackRegistry.Registry(communicator, "tcp -h localhost -p 1", RegistryHost.sample), "IcePack/Admin");
                AdminPrx local = AdminPrxHelper.checkedCast(prx);
                Assert.Equal(new[] { "alpha", "beta" }, local.getAllNodeNames());
                Assert.True(local.startServer("Clock"));
                Assert.Equal(ServerState.Active, local.getServerState("Clock"));
                // User exceptions, and the null checkedCast for a missing facet, behave the same
                // on the collocated path as over TCP.
                Assert.Throws<ServerNotExistException>(() => local.getServerPid("Nobody"));
                Assert.Null(AdminPrxHelper.checkedCast(prx, "other"));
            }
            finally
            {
                // Destroyed in finally, so the adapter is released even when an assertion fails.
                communicator.destroy();
            }
        }
    }
}
