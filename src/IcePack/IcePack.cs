/*
 * Declares the IcePack registry's administrative interface together with two enums that its
 * operations use. AdminPrx is the client proxy, and InsertPresenter.fillTree receives one to fill
 * the tree. Admin_Del is the delegate counterpart, and Admin_Operations gives the servant-side
 * signatures. Every proxy operation comes as a pair, where the second overload also passes an
 * Ice.Context with the request. The delegate keeps only that context form, and the servant form
 * takes an Ice.Current instead.
 */
namespace IcePack
{
    /// <summary>
    /// Activation mode of a server, read by getServerActivation and written by setServerActivation.
    /// </summary>
    public enum ServerActivation
    {
        OnDemand = 0,
        Manual = 1
    }

    /// <summary>
    /// State returned by getServerState. The values run in numeric order from Inactive through
    /// Activating and Active to Deactivating, Destroying and Destroyed.
    /// </summary>
    public enum ServerState
    {
        Inactive = 0,
        Activating = 1,
        Active = 2,
        Deactivating = 3,
        Destroying = 4,
        Destroyed = 5
    }

    /// <summary>
    /// Each call through this proxy is a remote invocation on the registry.
    /// </summary>
    public interface AdminPrx : Ice.ObjectPrx
    {
        /// <summary>
        /// Application and server registration take a descriptor string and an array of targets,
        /// and addServer also takes the node, path and library path.
        /// </summary>
        void addApplication(string descriptor, string[] targets);
        void addApplication(string descriptor, string[] targets, Ice.Context __context);
        void removeApplication(string descriptor);
        void removeApplication(string descriptor, Ice.Context __context);
        void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets);
        void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets, Ice.Context __context);
        void removeServer(string name);
        void removeServer(string name, Ice.Context __context);
        ServerDescription getServerDescription(string name);
        ServerDescription getServerDescription(string name, Ice.Context __context);
        /// <summary>
        /// The state, pid and activation queries all take a server name.
        /// </summary>
        ServerState getServerState(string name);
        ServerState getServerState(string name, Ice.Context __context);
        int getServerPid(string name);
        int getServerPid(string name, Ice.Context __context);
        ServerActivation getServerActivation(string name);
        ServerActivation getServerActivation(string name, Ice.Context __context);
        void setServerActivation(string name, ServerActivation mode);
        void setServerActivation(string name, ServerActivation mode, Ice.Context __context);
        /// <summary>
        /// startServer returns a bool, while stopServer returns nothing.
        /// </summary>
        bool startServer(string name);
        bool startServer(string name, Ice.Context __context);
        void stopServer(string name);
        void stopServer(string name, Ice.Context __context);
        void sendSignal(string name, string signal);
        void sendSignal(string name, string signal, Ice.Context __context);
        /// <summary>
        /// The fd argument chooses which of the named server's streams receives the message text.
        /// </summary>
        void writeMessage(string name, string message, int fd);
        void writeMessage(string name, string message, int fd, Ice.Context __context);
        /// <summary>
        /// The three name queries each return an array of strings: server names, adapter ids and
        /// node names.
        /// </summary>
        string[] getAllServerNames();
        string[] getAllServerNames(Ice.Context __context);
        /// <summary>
        /// getAdapterEndpoints takes an adapter id and returns its endpoints as a single string.
        /// </summary>
        string getAdapterEndpoints(string id);
        string getAdapterEndpoints(string id, Ice.Context __context);
        string[] getAllAdapterIds();
        string[] getAllAdapterIds(Ice.Context __context);
        /// <summary>
        /// addObjectWithType registers a proxy along with an explicit type string, while addObject
        /// takes only the proxy.
        /// </summary>
        void addObject(Ice.ObjectPrx obj);
        void addObject(Ice.ObjectPrx obj, Ice.Context __context);
        void addObjectWithType(Ice.ObjectPrx obj, string type);
        void addObjectWithType(Ice.ObjectPrx obj, string type, Ice.Context __context);
        void removeObject(Ice.ObjectPrx obj);
        void removeObject(Ice.ObjectPrx obj, Ice.Context __context);
        /// <summary>
        /// pingNode returns a bool for the named node, and shutdownNode acts on one node by name.
        /// </summary>
        bool pingNode(string name);
        bool pingNode(string name, Ice.Context __context);
        void shutdownNode(string name);
        void shutdownNode(string name, Ice.Context __context);
        string[] getAllNodeNames();
        string[] getAllNodeNames(Ice.Context __context);
        /// <summary>
        /// This shutdown takes no name, unlike shutdownNode.
        /// </summary>
        void shutdown();
        void shutdown(Ice.Context __context);
    }

    /// <summary>
    /// The delegate offers the same operations as AdminPrx, but each one only in the form that
    /// takes an Ice.Context.
    /// </summary>
    public interface Admin_Del : Ice.Object_Del
    {
        void addApplication(string descriptor, string[] targets, Ice.Context __context);
        void removeApplication(string descriptor, Ice.Context __context);
        void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets, Ice.Context __context);
        void removeServer(string name, Ice.Context __context);
        ServerDescription getServerDescription(string name, Ice.Context __context);
        ServerState getServerState(string name, Ice.Context __context);
        int getServerPid(string name, Ice.Context __context);
        ServerActivation getServerActivation(string name, Ice.Context __context);
        void setServerActivation(string name, ServerActivation mode, Ice.Context __context);
        bool startServer(string name, Ice.Context __context);
        void stopServer(string name, Ice.Context __context);
        void sendSignal(string name, string signal, Ice.Context __context);
        void writeMessage(string name, string message, int fd, Ice.Context __context);
        string[] getAllServerNames(Ice.Context __context);
        string getAdapterEndpoints(string id, Ice.Context __context);
        string[] getAllAdapterIds(Ice.Context __context);
        void addObject(Ice.ObjectPrx obj, Ice.Context __context);
        void addObjectWithType(Ice.ObjectPrx obj, string type, Ice.Context __context);
        void removeObject(Ice.ObjectPrx obj, Ice.Context __context);
        bool pingNode(string name, Ice.Context __context);
        void shutdownNode(string name, Ice.Context __context);
        string[] getAllNodeNames(Ice.Context __context);
        void shutdown(Ice.Context __context);
    }

    /// <summary>
    /// A registry servant implements these methods and gets an Ice.Current in place of a context.
    /// </summary>
    public interface Admin_Operations
    {
        void addApplication(string descriptor, string[] targets, Ice.Current __current);
        void removeApplication(string descriptor, Ice.Current __current);
        void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets, Ice.Current __current);
        void removeServer(string name, Ice.Current __current);
        ServerDescription getServerDescription(string name, Ice.Current __current);
        ServerState getServerState(string name, Ice.Current __current);
        int getServerPid(string name, Ice.Current __current);
        ServerActivation getServerActivation(string name, Ice.Current __current);
        void setServerActivation(string name, ServerActivation mode, Ice.Current __current);
        bool startServer(string name, Ice.Current __current);
        void stopServer(string name, Ice.Current __current);
        void sendSignal(string name, string signal, Ice.Current __current);
        void writeMessage(string name, string message, int fd, Ice.Current __current);
        string[] getAllServerNames(Ice.Current __current);
        string getAdapterEndpoints(string id, Ice.Current __current);
        string[] getAllAdapterIds(Ice.Current __current);
        void addObject(Ice.ObjectPrx obj, Ice.Current __current);
        void addObjectWithType(Ice.ObjectPrx obj, string type, Ice.Current __current);
        void removeObject(Ice.ObjectPrx obj, Ice.Current __current);
        bool pingNode(string name, Ice.Current __current);
        void shutdownNode(string name, Ice.Current __current);
        string[] getAllNodeNames(Ice.Current __current);
        void shutdown(Ice.Current __current);
    }
}
