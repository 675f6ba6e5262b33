/*
 * Registry item for a node. The constructor looks for the adapter named "IcePack.Node-" plus the
 * node name. When it finds it, it sets the first state, reads the endpoints, splits them into
 * host, host name and port through Utils.Net, and stores the endpoints in
 * IceRegistry.nodeEndpointsTable, where IceServer.refresh looks up a server's host. updateState
 * and shutdown call the admin proxy under its lock and turn the outcome into an ItemState.
 */
using System;

namespace RegistryViewer
{

    class IceNode : IceRegistryItem
    {

        public string endpoints;
        public string host;
        public string hostName;
        public string port;

        public IceNode(string nodeName)
            : base(nodeName)
        {

            checkState = true;
            
            // fetch info about node itself
            foreach (string adapter in IceRegistry.adapters)
            {
                if (adapter.StartsWith("IcePack.Node-"))
                {
                    // Example: "IcePack.Node-alpha" has its first '-' at index 12, so ++posi gives
                    // 13 and the substring is "alpha". Only the first dash splits, so a node name
                    // that contains '-' is still matched whole.
                    int posi = adapter.IndexOf("-");
                    string nodeAdapter = adapter.Substring(++posi);
                    if (nodeAdapter == nodeName)
                    {
                        // State, endpoints and host fields are set only when a matching adapter
                        // exists; otherwise they keep their defaults.
                        updateState(); // set initial state: up/down/unknown
                        lock (adminPrx)
                        {
                            endpoints = adminPrx.getAdapterEndpoints(adapter);
                        }
                        host = Utils.Net.getHost(endpoints);
                        hostName = Utils.Net.getHostName(endpoints);
                        port = Utils.Net.getPort(endpoints);
                        // Keyed by node name; IceServer.refresh reads it with descriptor.node, so
                        // a server's host can be found only once its node has been built here.
                        IceRegistry.nodeEndpointsTable.Add(name, endpoints);
                    }
                }
            }
        }

        public override void accept(Presenter presenter)
        {
            presenter.visit(this);
        }

        public override ItemState updateState()
        {
            try
            {
                lock (adminPrx)
                {
                    // pingNode returning true gives Running, and false gives Down.
                    state = adminPrx.pingNode(name) ? ItemState.Running : ItemState.Down;
                }
            }
            catch (IcePack.NodeNotExistException nex)
            {
                // A node that no longer exists is reported as Unknown with a warning box and is
                // not thrown further. Any other Ice exception sets Error and is rethrown.
                state = ItemState.Unknown;
                string msg = "The requested Ice-Node '" + name + "' does not exist in the Ice Registry anymore\r\n" +
                    "Running a Registry refresh is necessary to update the Registry items\r\n" +
                    "Exception: " + nex.ToString();
                System.Windows.Forms.MessageBox.Show(msg, "Error: Exception during Ice-Node ping",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            catch (Ice.Exception dex)
            {
                state = ItemState.Error;
                throw dex;
            }
            return state;
        }

        public override void shutdown()
        {
            try
            {
                lock (adminPrx)
                {
                    adminPrx.shutdownNode(name);
                }
                // Down is set only after shutdownNode returns without throwing.
                state = ItemState.Down;
            }
            catch (IcePack.NodeNotExistException nex)
            {
                state = ItemState.Unknown;
                string msg = "The requested Ice-Node '" + name + "' does not exist in the Ice Registry anymore\r\n" +
                    "Running a Registry refresh is necessary to update the Registry items\r\n" +
                    "Exception: " + nex.ToString();
                System.Windows.Forms.MessageBox.Show(msg, "Error: Exception during Ice-Node shutdown",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            catch (Ice.UnknownUserException)
            {
                // An UnknownUserException from the call is recorded as Down and not as an error.
                // These specific catches must come before Ice.Exception, which would otherwise
                // catch them.
                state = ItemState.Down;
            }
            catch (Ice.Exception dex)
            {
                state = ItemState.Error;
                throw dex;
            }
        }
    }
}
