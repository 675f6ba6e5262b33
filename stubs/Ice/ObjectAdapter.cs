/*
 * Ice runtime stand-in: the server side. An object adapter listens on one TCP endpoint, maps
 * identities to servants, answers ice_isA and ice_ping for any servant and dispatches every other
 * operation to the servant's public method of that name, reading its arguments in the order the
 * generated delegate writes them.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace Ice
{
    /// <summary>
    /// Accepts connections on a background thread and serves each on its own thread, answering
    /// length-prefixed requests by finding the servant and calling the operation through
    /// reflection. The _clients flag is true only while a request is being handled, so deactivate
    /// closes just the idle connections.
    /// </summary>
    public class ObjectAdapter
    {
        private readonly Communicator _communicator;
        private readonly string _endpoints;
        private readonly Dictionary<string, Object> _servants = new Dictionary<string, Object>();
        private readonly Dictionary<TcpClient, bool> _clients = new Dictionary<TcpClient, bool>();
        private TcpListener _listener;
        private bool _active;

        internal ObjectAdapter(Communicator communicator, string endpoints)
        {
            _communicator = communicator;
            _endpoints = endpoints;
        }

        public ObjectPrx add(Object servant, string identity)
        {
            lock(_servants)
            {
                // A second servant under the same identity replaces the first here, whereas Ice's
                // add throws AlreadyRegisteredException.
                _servants[identity] = servant;
            }
            return _communicator.stringToProxy(identity + ":" + _endpoints);
        }

        public void activate()
        {
            System.Net.IPEndPoint endpoint = IceInternal.Connection.parse(_endpoints);
            lock(_clients)
            {
                _listener = new TcpListener(endpoint);
                _listener.Start();
                _active = true;
            }
            Thread thread = new Thread(accept);
            thread.IsBackground = true;
            thread.Start();
        }

        internal void deactivate()
        {
            lock(_clients)
            {
                _active = false;
                if(_listener != null)
                {
                    _listener.Stop();
                }
                foreach(KeyValuePair<TcpClient, bool> client in _clients)
                {
                    if(!client.Value)
                    {
                        client.Key.Close();
                    }
                }
            }
        }

        internal Object find(string identity)
        {
            lock(_servants)
            {
                Object servant;
                return _servants.TryGetValue(identity, out servant) ? servant : null;
            }
        }

        private void accept()
        {
            try
            {
                while(true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    client.NoDelay = true;
                    lock(_clients)
                    {
                        _clients[client] = false;
                    }
                    Thread thread = new Thread(() => serve(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch(System.Exception)
            {
                // The listener was stopped.
            }
        }

        /// <summary>
        /// Reads framed requests off one connection and writes a framed reply for each.
        /// </summary>
        private void serve(TcpClient client)
        {
            try
            {
                BinaryReader reader = new BinaryReader(client.GetStream());
                BinaryWriter writer = new BinaryWriter(client.GetStream());
                while(true)
                {
                    byte[] request = reader.ReadBytes(reader.ReadInt32());
                    lock(_clients)
                    {
                        if(!_active)
                        {
                            break;
                        }
                        _clients[client] = true;
                    }
                    _communicator.dispatching(1);
                    try
                    {
                        byte[] reply = dispatch(new IceInternal.BasicStream(_communicator, request));
                        writer.Write(reply.Length);
                        writer.Write(reply);
                        writer.Flush();
                    }
                    finally
                    {
                        _communicator.dispatching(-1);
                    }
                    lock(_clients)
                    {
                        _clients[client] = false;
                        if(!_active)
                        {
                            break;
                        }
                    }
                }
            }
            catch(System.Exception)
            {
                // The peer closed the connection, or the adapter was deactivated.
            }
            lock(_clients)
            {
                _clients.Remove(client);
            }
            client.Close();
        }

        private byte[] dispatch(IceInternal.BasicStream input)
        {
            IceInternal.BasicStream output = new IceInternal.BasicStream(_communicator);
            Current current = new Current();
            current.adapter = this;
            current.id = input.readString();
            current.facet = input.readString();
            current.operation = input.readString();
            current.mode = (OperationMode)input.readByte();
            current.ctx = input.readContext();
            try
            {
                IceInternal.Direct direct = new IceInternal.Direct(current);
                object servant = direct.facetServant();
                object result = null;
                System.Type type = typeof(void);
                // Only ice_isA and ice_ping are answered for every servant here. ice_id and
                // ice_ids are looked up on the servant by name like any other operation, whereas
                // Ice's Object answers all four.
                if(current.operation == "ice_isA")
                {
                    result = IceInternal.Direct.isA(servant, input.readString());
                    type = typeof(bool);
                }
                else if(current.operation != "ice_ping")
                {
                    MethodInfo method = servant.GetType().GetMethod(current.operation);
                    ParameterInfo[] parameters = method == null ? new ParameterInfo[0] : method.GetParameters();
                    if(parameters.Length == 0 || parameters[parameters.Length - 1].ParameterType != typeof(Current))
                    {
                        OperationNotExistException ex = new OperationNotExistException();
                        ex.id = current.id;
                        ex.facet = current.facet;
                        ex.operation = current.operation;
                        throw ex;
                    }
                    object[] args = new object[parameters.Length];
                    for(int i = 0; i < parameters.Length - 1; ++i)
                    {
                        args[i] = input.read(parameters[i].ParameterType);
                    }
                    args[parameters.Length - 1] = current;
                    try
                    {
                        result = method.Invoke(servant, args);
                    }
                    catch(TargetInvocationException ex)
                    {
                        System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                    }
                    type = method.ReturnType;
                }
                direct.destroy();
                output.writeByte(0);
                output.write(type, result);
            }
            catch(UserException ex)
            {
                output.writeByte(1);
                // Only the exception's type name is sent, so its data members are lost, whereas
                // Ice marshals a user exception's members into the reply.
                output.writeString(ex.GetType().FullName);
            }
            catch(RequestFailedException ex)
            {
                output.writeByte(2);
                output.writeString(ex.GetType().FullName);
                output.writeString(ex.id);
                output.writeString(ex.facet);
                output.writeString(ex.operation);
            }
            catch(System.Exception ex)
            {
                output.writeByte(3);
                output.writeString(ex.ToString());
            }
            return output.ToArray();
        }
    }
}
