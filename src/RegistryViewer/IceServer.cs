/*
 * Registry item for a server. updateState maps the admin server state to Running when it is Active
 * and to Down otherwise. On a change into Running it calls refresh, which reads the server
 * description, turns targets, args and envs into display strings, finds the host through the node
 * endpoint table filled by IceNode, and reads the pid and activation mode. start, stop and
 * sendMessage call the admin proxy under its lock and then update the state.
 * NodeUnreachableException gives Unknown, and other Ice exceptions set Error and are rethrown.
 */
using System;

namespace RegistryViewer
{

    class IceServer : IceRegistryItem
    {

        /// <summary>
        /// Null until refresh succeeds; the display helper then shows "n.a." for its cells.
        /// </summary>
        public IcePack.ServerDescription descriptor;
        public IcePack.ServerState currentState;

        public string serverState;
        public string node;
        public string targets;
        public string args;
        public string envs;
        public string host;
        public string hostName;
        public string pid;
        public string activation;

        public IceServer(string serverName)
            : base(serverName)
        {
            checkState = true;
            descriptor = null;
            // The details are fetched here only if this call changes the state to Running.
            updateState();
        }

        public override void accept(Presenter presenter)
        {
            presenter.visit(this);
        }

        public override void refresh()
        {
            try
            {
                lock (adminPrx)
                {
                    descriptor = adminPrx.getServerDescription(name);
                }
                System.Text.StringBuilder strBuilder = new System.Text.StringBuilder("", 200);
                // Example: targets {"a","b"} give "[a] [b] ", with a trailing space.
                foreach (string target in descriptor.targets)
                {
                    strBuilder.Append("[" + target + "] ");
                }
                targets = strBuilder.ToString();
                // Setting Length to 0 empties the builder so it can be reused for the next field.
                strBuilder.Length = 0;

                foreach (string arg in descriptor.args)
                {
                    // Arguments are joined by spaces, so {"-v","x"} gives "-v x ".
                    strBuilder.Append(arg + " ");
                }
                args = strBuilder.ToString();
                strBuilder.Length = 0;

                foreach (string env in descriptor.envs)
                {
                    strBuilder.Append("[" + env + "] ");
                }
                envs = strBuilder.ToString();
                // Any exception in this block, this lookup included, resets descriptor and node to
                // null. Targets, args and envs that were already assigned keep their new values,
                // and host and hostName keep their old ones.
                string endpoint = IceRegistry.nodeEndpointsTable[descriptor.node];
                node = descriptor.node;
                host = Utils.Net.getHost(endpoint);
                hostName = Utils.Net.getHostName(endpoint);
            }
            catch (Exception)
            {
                descriptor = null;
                node = null;
            }

            // Pid and activation are read separately, so a failure in one leaves that field at its
            // previous value without stopping the other.
            try
            {
                lock (adminPrx)
                {
                    pid = adminPrx.getServerPid(name).ToString();
                }

            }
            catch (Exception)
            {
            }

            try
            {
                lock (adminPrx)
                {
                    activation = adminPrx.getServerActivation(name).ToString();
                }

            }
            catch (Exception)
            {
            }
        }

        public override ItemState updateState()
        {
            try
            {
                // The old state is kept so that a change into Running can be detected.
                ItemState oldState = state;

                lock (adminPrx)
                {
                    currentState = adminPrx.getServerState(name);
                }
                state = currentState == IcePack.ServerState.Active ? ItemState.Running : ItemState.Down;
                // Example: Down to Running calls refresh; Running to Running does not, so repeated
                // polls do not fetch the details again.
                if ((state != oldState) && (state == ItemState.Running))
                    // discover specific information which are only available for running servers
                    refresh();
            }
            catch (IcePack.NodeUnreachableException)
            {
                state = ItemState.Unknown;
            }
            catch (Ice.Exception dex)
            {
                state = ItemState.Error;
                throw dex;
            }

            // Text form of the raw admin state, kept alongside the simplified ItemState.
            serverState = currentState.ToString();

            return state;
        }

        public override bool start()
        {
            bool ret = false;

            try
            {
                lock (adminPrx)
                {
                    // Returns startServer's result; the updateState that follows refreshes the
                    // details if the server is now running.
                    ret = adminPrx.startServer(name);
                }
                updateState();
            }
            catch (IcePack.NodeUnreachableException)
            {
                state = ItemState.Unknown;
            }
            catch (Ice.Exception dex)
            {
                state = ItemState.Error;
                throw dex;
            }
            return ret;
        }

        public override bool stop()
        {
            bool ret = false;
            try
            {
                lock (adminPrx)
                {
                    adminPrx.stopServer(name);
                }
                // stopServer returns no value, so success means only that the call did not throw.
                ret = true;
                updateState();
            }
            catch (IcePack.NodeUnreachableException)
            {
                state = ItemState.Unknown;
            }
            catch (Ice.Exception dex)
            {
                state = ItemState.Error;
                throw dex;
            }
            return ret;
        }

        public override bool sendMessage(string message, int fd)
        {
            bool ret = false;
            try
            {
                // Sends only while the cached state is Running; otherwise returns false without
                // contacting the admin proxy.
                if (state == ItemState.Running)
                {
                    lock (adminPrx)
                    {
                        adminPrx.writeMessage(name, message, fd);
                    }
                    ret = true;
                }
            }
            catch (IcePack.NodeUnreachableException)
            {
                state = ItemState.Unknown;
            }
            catch (Ice.Exception dex)
            {
                state = ItemState.Error;
                throw dex;
            }
            return ret;
        }

    }
}
