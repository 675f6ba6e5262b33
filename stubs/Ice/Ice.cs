/*
 * Ice runtime stand-in: a small working replacement for the Ice middleware runtime, written from
 * what this project's code calls (the generated IcePack client code, the IceBox declarations, the
 * viewer's start and the IcePack registry stand-in). Proxies reach their object over a kept TCP
 * connection, or through the collocated delegate when an adapter of their own communicator serves
 * the identity. Its wire format is its own: it does not speak the real Ice protocol.
 */
using System.Collections.Generic;
using System.Threading;

namespace Ice
{
    public enum OperationMode
    {
        Normal,
        Nonmutating,
        Idempotent
    }

    public class Context : Dictionary<string, string>
    {
    }

    /// <summary>
    /// What a servant learns of the request it serves.
    /// </summary>
    public class Current
    {
        public ObjectAdapter adapter;
        public string id;
        public string facet;
        public string operation;
        public OperationMode mode;
        public Context ctx;
    }

    /// <summary>
    /// A servant. Its type ids are those of the interfaces it implements that extend Ice.Object.
    /// </summary>
    public interface Object
    {
    }

    public abstract class Exception : System.Exception
    {
        protected Exception()
        {
        }

        protected Exception(string message)
            : base(message)
        {
        }
    }

    public abstract class LocalException : Exception
    {
        protected LocalException()
        {
        }

        protected LocalException(string message)
            : base(message)
        {
        }
    }

    public abstract class UserException : Exception
    {
    }

    /// <summary>
    /// A user exception that the operation does not declare, or that this side does not know.
    /// </summary>
    public class UnknownUserException : LocalException
    {
    }

    /// <summary>
    /// The servant failed with an exception that is neither a user nor a request failure.
    /// </summary>
    public class UnknownException : LocalException
    {
        public UnknownException(string unknown)
            : base(unknown)
        {
        }
    }

    /// <summary>
    /// The connection to the endpoint could not be made, or it was lost.
    /// </summary>
    public class SocketException : LocalException
    {
        public SocketException(string message)
            : base(message)
        {
        }
    }

    public class MarshalException : LocalException
    {
        public MarshalException(string message)
            : base(message)
        {
        }
    }

    public abstract class RequestFailedException : LocalException
    {
        public string id;
        public string facet;
        public string operation;

        public override string Message
        {
            get { return GetType().Name + ": identity '" + id + "', facet '" + facet + "', operation '" + operation + "'"; }
        }
    }

    public class ObjectNotExistException : RequestFailedException
    {
    }

    public class FacetNotExistException : RequestFailedException
    {
    }

    public class OperationNotExistException : RequestFailedException
    {
    }

    /// <summary>
    /// Ice creates a communicator with Ice.Util.initialize, which reads configuration properties;
    /// this stub is built with new and reads none.
    /// </summary>
    public class Communicator
    {
        private readonly Context _defaultContext = new Context();
        private readonly Dictionary<string, IceInternal.Connection> _connections = new Dictionary<string, IceInternal.Connection>();
        private readonly List<ObjectAdapter> _adapters = new List<ObjectAdapter>();
        private bool _shutdown;
        private int _dispatching;

        /// <summary>
        /// Parses "identity[ -f facet]:tcp -h host -p port".
        /// </summary>
        public ObjectPrx stringToProxy(string str)
        {
            return ObjectPrxHelper.__parse(this, str);
        }

        /// <summary>
        /// The name is ignored here; Ice uses an adapter's name to read that adapter's
        /// configuration properties.
        /// </summary>
        public ObjectAdapter createObjectAdapterWithEndpoints(string name, string endpoints)
        {
            ObjectAdapter adapter = new ObjectAdapter(this, endpoints);
            lock(_adapters)
            {
                _adapters.Add(adapter);
            }
            return adapter;
        }

        /// <summary>
        /// Stops the adapters; waitForShutdown returns once the dispatches under way have replied.
        /// </summary>
        public void shutdown()
        {
            lock(this)
            {
                _shutdown = true;
                Monitor.PulseAll(this);
            }
            lock(_adapters)
            {
                foreach(ObjectAdapter adapter in _adapters)
                {
                    adapter.deactivate();
                }
            }
        }

        public void waitForShutdown()
        {
            lock(this)
            {
                while(!_shutdown || _dispatching > 0)
                {
                    Monitor.Wait(this);
                }
            }
        }

        public void destroy()
        {
            shutdown();
            lock(_connections)
            {
                foreach(IceInternal.Connection connection in _connections.Values)
                {
                    connection.close();
                }
                _connections.Clear();
            }
        }

        internal Context defaultContext
        {
            get { return _defaultContext; }
        }

        internal void dispatching(int delta)
        {
            lock(this)
            {
                _dispatching += delta;
                Monitor.PulseAll(this);
            }
        }

        internal ObjectAdapter findAdapter(string identity)
        {
            lock(_adapters)
            {
                foreach(ObjectAdapter adapter in _adapters)
                {
                    if(adapter.find(identity) != null)
                    {
                        return adapter;
                    }
                }
            }
            return null;
        }

        internal IceInternal.Connection connection(string endpoints)
        {
            lock(_connections)
            {
                IceInternal.Connection connection;
                if(!_connections.TryGetValue(endpoints, out connection))
                {
                    connection = new IceInternal.Connection(endpoints);
                    _connections.Add(endpoints, connection);
                }
                return connection;
            }
        }
    }

    public interface ObjectPrx
    {
        bool ice_isA(string id);
        void ice_ping();
        ObjectPrx ice_appendFacet(string facet);
    }

    public class ObjectPrxHelper : ObjectPrx
    {
        private Communicator _communicator;
        private string _identity;
        private string _facet = "";
        private string _endpoints = "";
        private Object_Del _delegate;

        internal static ObjectPrx __parse(Communicator communicator, string str)
        {
            ObjectPrxHelper proxy = new ObjectPrxHelper();
            proxy._communicator = communicator;
            int colon = str.IndexOf(':');
            string target = colon < 0 ? str : str.Substring(0, colon);
            proxy._endpoints = colon < 0 ? "" : str.Substring(colon + 1).Trim();
            int facet = target.IndexOf(" -f ");
            proxy._identity = (facet < 0 ? target : target.Substring(0, facet)).Trim();
            proxy._facet = facet < 0 ? "" : target.Substring(facet + 4).Trim();
            if(proxy._identity.Length == 0)
            {
                // Ice reports a malformed proxy string with Ice.ProxyParseException; this stub
                // throws System.ArgumentException and checks only that an identity is present.
                throw new System.ArgumentException("proxy has no identity: '" + str + "'");
            }
            return proxy;
        }

        public bool ice_isA(string id)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    return __getDelegate().ice_isA(id, __defaultContext());
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void ice_ping()
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __getDelegate().ice_ping(__defaultContext());
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        /// <summary>
        /// A copy of this proxy whose facet path has the given facet appended.
        /// </summary>
        public ObjectPrx ice_appendFacet(string facet)
        {
            ObjectPrxHelper proxy = new ObjectPrxHelper();
            proxy.__copyFrom(this);
            proxy._facet = _facet.Length == 0 ? facet : _facet + "/" + facet;
            return proxy;
        }

        public void __copyFrom(ObjectPrx from)
        {
            ObjectPrxHelper h = (ObjectPrxHelper)from;
            _communicator = h._communicator;
            _identity = h._identity;
            _facet = h._facet;
            _endpoints = h._endpoints;
            _delegate = null;
        }

        public override string ToString()
        {
            return _identity + (_facet.Length > 0 ? " -f " + _facet : "") + (_endpoints.Length > 0 ? ":" + _endpoints : "");
        }

        protected Context __defaultContext()
        {
            return _communicator.defaultContext;
        }

        /// <summary>
        /// Ice throws TwowayOnlyException here for a oneway, batch or datagram proxy; this stub
        /// never throws.
        /// </summary>
        protected void __checkTwowayOnly(string name)
        {
            // Every proxy of this runtime is twoway, so each operation may return a result.
        }

        protected Object_Del __getDelegate()
        {
            lock(this)
            {
                if(_delegate == null)
                {
                    // The collocated delegate is chosen whenever an adapter of this communicator
                    // holds a servant for the identity, whatever the proxy's endpoints, whereas
                    // Ice decides collocation by matching the proxy's endpoints against its
                    // adapters' endpoints.
                    ObjectAdapter adapter = _communicator.findAdapter(_identity);
                    if(adapter != null)
                    {
                        Object_DelD d = __createDelegateD();
                        d.__setup(adapter, _identity, _facet);
                        _delegate = d;
                    }
                    else
                    {
                        Object_DelM d = __createDelegateM();
                        d.__setup(_communicator, _identity, _facet, _endpoints);
                        _delegate = d;
                    }
                }
                return _delegate;
            }
        }

        /// <summary>
        /// A lost or refused connection is tried once more; any other failure is thrown at once.
        /// </summary>
        protected int __handleException(LocalException ex, int cnt)
        {
            lock(this)
            {
                _delegate = null;
            }
            if(!(ex is SocketException) || ++cnt > 1)
            {
                throw ex;
            }
            return cnt;
        }

        protected void __rethrowException(LocalException ex)
        {
            lock(this)
            {
                _delegate = null;
            }
            throw ex;
        }

        protected virtual Object_DelM __createDelegateM()
        {
            return new Object_DelM();
        }

        protected virtual Object_DelD __createDelegateD()
        {
            return new Object_DelD();
        }
    }

    public interface Object_Del
    {
        bool ice_isA(string id, Context __context);
        void ice_ping(Context __context);
    }

    /// <summary>
    /// The delegate that marshals each call over the proxy's connection.
    /// </summary>
    public class Object_DelM : Object_Del
    {
        private Communicator _communicator;
        private string _identity;
        private string _facet;
        private IceInternal.Connection _connection;

        internal void __setup(Communicator communicator, string identity, string facet, string endpoints)
        {
            if(endpoints.Length == 0)
            {
                // Ice treats a proxy without endpoints as indirect and, with no locator, fails
                // with NoEndpointException; here it is a SocketException, so the proxy's retry
                // loop calls __setup once more before the exception reaches the caller.
                throw new SocketException("no endpoint for '" + identity + "'");
            }
            _communicator = communicator;
            _identity = identity;
            _facet = facet;
            _connection = communicator.connection(endpoints);
        }

        public bool ice_isA(string id, Context __context)
        {
            IceInternal.Outgoing __og = getOutgoing("ice_isA", OperationMode.Nonmutating, __context);
            __og.ostr().writeString(id);
            if(!__og.invoke())
            {
                throw new UnknownUserException();
            }
            return __og.istr().readBool();
        }

        public void ice_ping(Context __context)
        {
            IceInternal.Outgoing __og = getOutgoing("ice_ping", OperationMode.Nonmutating, __context);
            if(!__og.invoke())
            {
                throw new UnknownUserException();
            }
        }

        protected IceInternal.Outgoing getOutgoing(string operation, OperationMode mode, Context context)
        {
            return new IceInternal.Outgoing(_communicator, _connection, _identity, _facet, operation, mode, context);
        }

        protected void reclaimOutgoing(IceInternal.Outgoing og)
        {
            // Outgoing calls are not pooled: the garbage collector takes them.
        }
    }

    /// <summary>
    /// The collocated delegate, which calls the servant of an adapter of the same communicator.
    /// </summary>
    public class Object_DelD : Object_Del
    {
        private ObjectAdapter _adapter;
        private string _identity;
        private string _facet;

        internal void __setup(ObjectAdapter adapter, string identity, string facet)
        {
            _adapter = adapter;
            _identity = identity;
            _facet = facet;
        }

        public bool ice_isA(string id, Context __context)
        {
            Current current = new Current();
            __initCurrent(current, "ice_isA", OperationMode.Nonmutating, __context);
            IceInternal.Direct direct = new IceInternal.Direct(current);
            try
            {
                return IceInternal.Direct.isA(direct.facetServant(), id);
            }
            finally
            {
                direct.destroy();
            }
        }

        public void ice_ping(Context __context)
        {
            Current current = new Current();
            __initCurrent(current, "ice_ping", OperationMode.Nonmutating, __context);
            new IceInternal.Direct(current).destroy();
        }

        protected void __initCurrent(Current current, string op, OperationMode mode, Context context)
        {
            current.adapter = _adapter;
            current.id = _identity;
            current.facet = _facet;
            current.operation = op;
            current.mode = mode;
            current.ctx = context;
        }
    }
}
