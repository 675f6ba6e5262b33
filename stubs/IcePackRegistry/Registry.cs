/*
 * IcePack registry stand-in: a plain stand-in for an IcePack registry and its nodes. It serves
 * the IcePack.Admin interface from state kept in memory and loaded from a small text file of its
 * own format; it commands no other machine and starts no process. A line of that file is one of
 *   node|name|endpoints
 *   server|name|node|path|pwd|descriptor|targets|args|envs|activation|state
 *   adapter|id|endpoints
 * where targets, args and envs are lists separated by spaces, activation is OnDemand or Manual
 * and state is Active or Inactive; empty lines and lines that start with # are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IcePack;

namespace IcePackRegistry
{
    /// <summary>
    /// Keeps nodes, servers and adapters in ordinally sorted maps, filled from the startup file and
    /// from each addApplication file once check finds no name clashes. Each application's
    /// Deployment is kept so that removeApplication takes back exactly its entries; the startup
    /// file is not recorded this way, so it cannot be removed. Admin calls take the registry's
    /// lock, and server calls go through reachable, which fails for an unknown server or for a
    /// server whose node is marked down.
    /// </summary>
    public class Registry : Admin
    {
        private class Node
        {
            public string endpoints;
            public bool up = true;
        }

        private class Server
        {
            public ServerDescription description;
            public ServerState state;
            public ServerActivation activation;
            public int pid;
        }

        /// <summary>
        /// What one state file holds, and so what one application added.
        /// </summary>
        private class Deployment
        {
            public Dictionary<string, Node> nodes = new Dictionary<string, Node>();
            public Dictionary<string, Server> servers = new Dictionary<string, Server>();
            public Dictionary<string, string> adapters = new Dictionary<string, string>();
        }

        private static readonly string[] terminatingSignals = { "SIGTERM", "SIGKILL", "SIGINT", "SIGQUIT", "SIGHUP", "SIGABRT" };
        private static readonly string[] otherSignals = { "SIGUSR1", "SIGUSR2", "SIGCONT", "SIGSTOP", "SIGTSTP" };

        private readonly Ice.Communicator _communicator;
        private readonly string _endpoints;
        private readonly SortedDictionary<string, Node> _nodes = new SortedDictionary<string, Node>(StringComparer.Ordinal);
        private readonly SortedDictionary<string, Server> _servers = new SortedDictionary<string, Server>(StringComparer.Ordinal);
        private readonly SortedDictionary<string, string> _adapters = new SortedDictionary<string, string>(StringComparer.Ordinal);
        private readonly Dictionary<string, string> _objects = new Dictionary<string, string>();
        private readonly Dictionary<string, Deployment> _applications = new Dictionary<string, Deployment>();
        /// <summary>
        /// Process ids here come from a counter that starts at 4000 and is handed to each server as
        /// it becomes Active, not from real processes as in IcePack.
        /// </summary>
        private int _nextPid = 4000;

        public Registry(Ice.Communicator communicator, string endpoints, string stateFile)
        {
            _communicator = communicator;
            _endpoints = endpoints;
            Deployment deployment = load(stateFile);
            check(deployment);
            add(deployment);
        }

        private Deployment load(string file)
        {
            Deployment deployment = new Deployment();
            int number = 0;
            foreach(string raw in File.ReadAllLines(file))
            {
                ++number;
                string line = raw.Trim();
                if(line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] f = line.Split('|');
                for(int i = 0; i < f.Length; ++i)
                {
                    f[i] = f[i].Trim();
                }
                if(f[0] == "node" && f.Length == 3)
                {
                    Node node = new Node();
                    node.endpoints = f[2];
                    deployment.nodes.Add(f[1], node);
                }
                else if(f[0] == "server" && f.Length == 11)
                {
                    Server server = new Server();
                    server.description = new ServerDescription();
                    server.description.node = f[2];
                    server.description.path = f[3];
                    server.description.pwd = f[4];
                    server.description.descriptor = f[5];
                    server.description.targets = list(f[6]);
                    server.description.args = list(f[7]);
                    server.description.envs = list(f[8]);
                    server.activation = (ServerActivation)Enum.Parse(typeof(ServerActivation), f[9]);
                    server.state = (ServerState)Enum.Parse(typeof(ServerState), f[10]);
                    deployment.servers.Add(f[1], server);
                }
                else if(f[0] == "adapter" && f.Length == 3)
                {
                    deployment.adapters.Add(f[1], f[2]);
                }
                else
                {
                    throw new FormatException(file + ":" + number + ": cannot read '" + line + "'");
                }
            }
            return deployment;
        }

        private static string[] list(string field)
        {
            return field.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// Throws DeploymentException when the deployment names what exists or a node that doesn't.
        /// </summary>
        private void check(Deployment deployment)
        {
            foreach(string name in deployment.nodes.Keys)
            {
                if(_nodes.ContainsKey(name))
                {
                    throw new DeploymentException();
                }
            }
            foreach(KeyValuePair<string, Server> server in deployment.servers)
            {
                if(_servers.ContainsKey(server.Key) ||
                   (!_nodes.ContainsKey(server.Value.description.node) && !deployment.nodes.ContainsKey(server.Value.description.node)))
                {
                    throw new DeploymentException();
                }
            }
            foreach(string id in deployment.adapters.Keys)
            {
                if(_adapters.ContainsKey(id))
                {
                    throw new DeploymentException();
                }
            }
        }

        private void add(Deployment deployment)
        {
            foreach(KeyValuePair<string, Node> node in deployment.nodes)
            {
                _nodes.Add(node.Key, node.Value);
            }
            foreach(KeyValuePair<string, Server> server in deployment.servers)
            {
                if(server.Value.state == ServerState.Active)
                {
                    server.Value.pid = _nextPid++;
                }
                _servers.Add(server.Key, server.Value);
            }
            foreach(KeyValuePair<string, string> adapter in deployment.adapters)
            {
                _adapters.Add(adapter.Key, adapter.Value);
            }
        }

        /// <summary>
        /// The named server, whose node must be up.
        /// </summary>
        private Server reachable(string name)
        {
            Server server;
            if(!_servers.TryGetValue(name, out server))
            {
                throw new ServerNotExistException();
            }
            if(!_nodes[server.description.node].up)
            {
                throw new NodeUnreachableException();
            }
            return server;
        }

        private Node node(string name)
        {
            Node node;
            if(!_nodes.TryGetValue(name, out node))
            {
                throw new NodeNotExistException();
            }
            return node;
        }

        public void addApplication(string descriptor, string[] targets, Ice.Current __current)
        {
            lock(this)
            {
                if(_applications.ContainsKey(descriptor))
                {
                    throw new DeploymentException();
                }
                Deployment deployment;
                try
                {
                    // The descriptor is read as a file in this stub's own line format, not as the
                    // XML deployment descriptor that IcePack takes, and targets is ignored.
                    deployment = load(descriptor);
                }
                catch(Exception)
                {
                    throw new DeploymentException();
                }
                check(deployment);
                add(deployment);
                _applications.Add(descriptor, deployment);
            }
        }

        public void removeApplication(string descriptor, Ice.Current __current)
        {
            lock(this)
            {
                Deployment deployment;
                if(!_applications.TryGetValue(descriptor, out deployment))
                {
                    throw new DeploymentException();
                }
                foreach(string name in deployment.servers.Keys)
                {
                    _servers.Remove(name);
                }
                foreach(string id in deployment.adapters.Keys)
                {
                    _adapters.Remove(id);
                }
                foreach(string name in deployment.nodes.Keys)
                {
                    _nodes.Remove(name);
                }
                _applications.Remove(descriptor);
            }
        }

        public void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets, Ice.Current __current)
        {
            lock(this)
            {
                Node n;
                if(!_nodes.TryGetValue(node, out n) || _servers.ContainsKey(name))
                {
                    throw new DeploymentException();
                }
                if(!n.up)
                {
                    throw new NodeUnreachableException();
                }
                Server server = new Server();
                server.description = new ServerDescription();
                server.description.node = node;
                server.description.path = path;
                server.description.pwd = "";
                server.description.descriptor = descriptor;
                server.description.targets = targets;
                server.description.args = new string[0];
                server.description.envs = libraryPath.Length > 0 ? new string[] { "LD_LIBRARY_PATH=" + libraryPath } : new string[0];
                server.activation = ServerActivation.Manual;
                server.state = ServerState.Inactive;
                _servers.Add(name, server);
            }
        }

        public void removeServer(string name, Ice.Current __current)
        {
            lock(this)
            {
                reachable(name);
                _servers.Remove(name);
            }
        }

        public ServerDescription getServerDescription(string name, Ice.Current __current)
        {
            lock(this)
            {
                return reachable(name).description;
            }
        }

        public ServerState getServerState(string name, Ice.Current __current)
        {
            lock(this)
            {
                return reachable(name).state;
            }
        }

        public int getServerPid(string name, Ice.Current __current)
        {
            lock(this)
            {
                return reachable(name).pid;
            }
        }

        public ServerActivation getServerActivation(string name, Ice.Current __current)
        {
            lock(this)
            {
                return reachable(name).activation;
            }
        }

        public void setServerActivation(string name, ServerActivation mode, Ice.Current __current)
        {
            lock(this)
            {
                reachable(name).activation = mode;
            }
        }

        public bool startServer(string name, Ice.Current __current)
        {
            lock(this)
            {
                Server server = reachable(name);
                if(server.state != ServerState.Active)
                {
                    server.state = ServerState.Active;
                    server.pid = _nextPid++;
                }
                return true;
            }
        }

        public void stopServer(string name, Ice.Current __current)
        {
            lock(this)
            {
                Server server = reachable(name);
                server.state = ServerState.Inactive;
                server.pid = 0;
            }
        }

        public void sendSignal(string name, string signal, Ice.Current __current)
        {
            lock(this)
            {
                Server server = reachable(name);
                // A terminating signal only marks the server Inactive and clears its pid, and the
                // signals in otherSignals change nothing, whereas IcePack delivers the signal to
                // the server's process.
                if(Array.IndexOf(terminatingSignals, signal) >= 0)
                {
                    server.state = ServerState.Inactive;
                    server.pid = 0;
                }
                else if(Array.IndexOf(otherSignals, signal) < 0)
                {
                    throw new BadSignalException();
                }
            }
        }

        public void writeMessage(string name, string message, int fd, Ice.Current __current)
        {
            lock(this)
            {
                reachable(name);
                // The message goes to this registry's own console, prefixed with the server name,
                // and an fd that names neither stream is dropped, whereas IcePack hands it to the
                // server to write on the server's own stdout or stderr.
                TextWriter stream = fd == AdminStreamType.STDERR ? Console.Error : fd == AdminStreamType.STDOUT ? Console.Out : null;
                if(stream != null)
                {
                    stream.WriteLine(name + ": " + message);
                    stream.Flush();
                }
            }
        }

        public string[] getAllServerNames(Ice.Current __current)
        {
            lock(this)
            {
                return new List<string>(_servers.Keys).ToArray();
            }
        }

        public string getAdapterEndpoints(string id, Ice.Current __current)
        {
            lock(this)
            {
                string endpoints;
                if(id == "IcePack.Registry.Internal")
                {
                    return _endpoints;
                }
                if(id.StartsWith("IcePack.Node-") && _nodes.ContainsKey(id.Substring(13)))
                {
                    return _nodes[id.Substring(13)].endpoints;
                }
                if(!_adapters.TryGetValue(id, out endpoints))
                {
                    throw new AdapterNotExistException();
                }
                return endpoints;
            }
        }

        public string[] getAllAdapterIds(Ice.Current __current)
        {
            lock(this)
            {
                List<string> ids = new List<string>();
                ids.Add("IcePack.Registry.Internal");
                foreach(string name in _nodes.Keys)
                {
                    ids.Add("IcePack.Node-" + name);
                }
                ids.AddRange(_adapters.Keys);
                return ids.ToArray();
            }
        }

        public void addObject(Ice.ObjectPrx obj, Ice.Current __current)
        {
            addObjectWithType(obj, "::Ice::Object", __current);
        }

        public void addObjectWithType(Ice.ObjectPrx obj, string type, Ice.Current __current)
        {
            lock(this)
            {
                if(_objects.ContainsKey(obj.ToString()))
                {
                    throw new ObjectExistsException();
                }
                _objects.Add(obj.ToString(), type);
            }
        }

        public void removeObject(Ice.ObjectPrx obj, Ice.Current __current)
        {
            lock(this)
            {
                if(!_objects.Remove(obj.ToString()))
                {
                    throw new IcePack.ObjectNotExistException();
                }
            }
        }

        public bool pingNode(string name, Ice.Current __current)
        {
            lock(this)
            {
                return node(name).up;
            }
        }

        public void shutdownNode(string name, Ice.Current __current)
        {
            lock(this)
            {
                node(name).up = false;
                foreach(Server server in _servers.Values)
                {
                    if(server.description.node == name)
                    {
                        server.state = ServerState.Inactive;
                        server.pid = 0;
                    }
                }
            }
        }

        public string[] getAllNodeNames(Ice.Current __current)
        {
            lock(this)
            {
                return new List<string>(_nodes.Keys).ToArray();
            }
        }

        public void shutdown(Ice.Current __current)
        {
            _communicator.shutdown();
        }
    }
}
