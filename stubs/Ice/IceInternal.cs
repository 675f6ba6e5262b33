/*
 * Ice runtime stand-in: the parts the generated code reaches below the Ice namespace. A request is
 * a framed message of identity, facet, operation, mode, context and the marshaled arguments; a
 * reply is a status byte (0 result, 1 user exception, 2 request failure, 3 unknown failure)
 * followed by the result or the exception's type and fields.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Ice;

namespace IceInternal
{
    /// <summary>
    /// Wraps a failure that came after the request may have reached the server, so that an
    /// operation that must not run twice is not sent again.
    /// </summary>
    public class NonRepeatable : System.Exception
    {
        private readonly LocalException _ex;

        public NonRepeatable(LocalException ex)
            : base(ex.Message, ex)
        {
            _ex = ex;
        }

        public LocalException get()
        {
            return _ex;
        }
    }

    /// <summary>
    /// One kept TCP connection to an endpoint; a request holds it until its reply is read, so
    /// several threads can share it.
    /// </summary>
    public sealed class Connection
    {
        private readonly string _endpoints;
        private TcpClient _client;
        private BinaryReader _reader;
        private BinaryWriter _writer;

        internal Connection(string endpoints)
        {
            _endpoints = endpoints;
        }

        /// <summary>
        /// Reads the first endpoint of "tcp -h host -p port[:...]".
        /// </summary>
        internal static IPEndPoint parse(string endpoints)
        {
            string host = "localhost";
            int port = 0;
            // Only the first endpoint is read, and its host is localhost when -h is absent; Ice
            // tries a proxy's other endpoints when one cannot be reached.
            string[] words = endpoints.Split(':')[0].Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
            for(int i = 0; i + 1 < words.Length; ++i)
            {
                if(words[i] == "-h")
                {
                    host = words[i + 1];
                }
                else if(words[i] == "-p")
                {
                    port = int.Parse(words[i + 1]);
                }
            }
            foreach(IPAddress address in Dns.GetHostAddresses(host))
            {
                if(address.AddressFamily == AddressFamily.InterNetwork)
                {
                    return new IPEndPoint(address, port);
                }
            }
            throw new Ice.SocketException("no IPv4 address for host '" + host + "'");
        }

        internal byte[] request(byte[] message)
        {
            // Ice tags each request with an id so that several can be outstanding on one
            // connection; here the lock is held until the reply is read, so a slow reply delays
            // every other call to the same endpoint.
            lock(this)
            {
                if(_client == null)
                {
                    try
                    {
                        TcpClient client = new TcpClient(AddressFamily.InterNetwork);
                        client.NoDelay = true;
                        client.Connect(parse(_endpoints));
                        _client = client;
                        _reader = new BinaryReader(client.GetStream());
                        _writer = new BinaryWriter(client.GetStream());
                    }
                    catch(System.Net.Sockets.SocketException ex)
                    {
                        throw new Ice.SocketException("cannot connect to '" + _endpoints + "': " + ex.Message);
                    }
                }
                try
                {
                    _writer.Write(message.Length);
                    _writer.Write(message);
                    _writer.Flush();
                    int length = _reader.ReadInt32();
                    byte[] reply = _reader.ReadBytes(length);
                    if(reply.Length < length)
                    {
                        throw new EndOfStreamException();
                    }
                    return reply;
                }
                catch(System.Exception ex)
                {
                    close();
                    throw new NonRepeatable(new Ice.SocketException("connection to '" + _endpoints + "' lost: " + ex.Message));
                }
            }
        }

        internal void close()
        {
            lock(this)
            {
                if(_client != null)
                {
                    _client.Close();
                    _client = null;
                }
            }
        }
    }

    public sealed class Outgoing
    {
        private readonly Connection _connection;
        private readonly BasicStream _os;
        private readonly BasicStream _is;

        internal Outgoing(Communicator communicator, Connection connection, string identity, string facet,
                          string operation, OperationMode mode, Context context)
        {
            _connection = connection;
            _os = new BasicStream(communicator);
            _is = new BasicStream(communicator);
            _os.writeString(identity);
            _os.writeString(facet);
            _os.writeString(operation);
            _os.writeByte((byte)mode);
            _os.writeContext(context);
        }

        public BasicStream ostr()
        {
            return _os;
        }

        public BasicStream istr()
        {
            return _is;
        }

        /// <summary>
        /// Sends the request and reads the reply: true when istr holds the result, false when it
        /// holds a user exception for throwException. A request failure is thrown.
        /// </summary>
        public bool invoke()
        {
            _is.reset(_connection.request(_os.ToArray()));
            byte status = _is.readByte();
            if(status == 0)
            {
                return true;
            }
            if(status == 1)
            {
                return false;
            }
            if(status == 2)
            {
                System.Type type = BasicStream.findType(_is.readString());
                RequestFailedException ex = type == null ? null : System.Activator.CreateInstance(type) as RequestFailedException;
                if(ex == null)
                {
                    throw new UnknownException("unknown request failure");
                }
                ex.id = _is.readString();
                ex.facet = _is.readString();
                ex.operation = _is.readString();
                throw ex;
            }
            throw new UnknownException(_is.readString());
        }
    }

    public class BasicStream
    {
        private readonly Communicator _communicator;
        private MemoryStream _buffer;
        private BinaryReader _reader;
        private BinaryWriter _writer;

        internal BasicStream(Communicator communicator)
            : this(communicator, new byte[0])
        {
        }

        internal BasicStream(Communicator communicator, byte[] data)
        {
            _communicator = communicator;
            _buffer = new MemoryStream();
            _writer = new BinaryWriter(_buffer);
            reset(data);
        }

        internal void reset(byte[] data)
        {
            _buffer.SetLength(0);
            _buffer.Write(data, 0, data.Length);
            _buffer.Position = 0;
            _reader = new BinaryReader(_buffer);
        }

        internal byte[] ToArray()
        {
            return _buffer.ToArray();
        }

        public void writeByte(byte v)
        {
            _writer.Write(v);
        }

        public void writeBool(bool v)
        {
            _writer.Write(v);
        }

        public void writeInt(int v)
        {
            _writer.Write(v);
        }

        public void writeString(string v)
        {
            _writer.Write(v == null ? "" : v);
        }

        public void writeStringSeq(string[] v)
        {
            writeInt(v == null ? 0 : v.Length);
            if(v != null)
            {
                foreach(string s in v)
                {
                    writeString(s);
                }
            }
        }

        public void writeProxy(ObjectPrx v)
        {
            writeString(v == null ? "" : v.ToString());
        }

        internal void writeContext(Context v)
        {
            writeInt(v == null ? 0 : v.Count);
            if(v != null)
            {
                foreach(KeyValuePair<string, string> e in v)
                {
                    writeString(e.Key);
                    writeString(e.Value);
                }
            }
        }

        public byte readByte()
        {
            return read(_reader.ReadByte);
        }

        private static T read<T>(System.Func<T> f)
        {
            try
            {
                return f();
            }
            catch(EndOfStreamException)
            {
                throw new MarshalException("unexpected end of stream");
            }
        }

        public bool readBool()
        {
            return readByte() != 0;
        }

        public int readInt()
        {
            return read(_reader.ReadInt32);
        }

        public string readString()
        {
            return read(_reader.ReadString);
        }

        public string[] readStringSeq()
        {
            int n = readInt();
            if(n < 0 || n > _buffer.Length)
            {
                throw new MarshalException("bad sequence size " + n);
            }
            string[] v = new string[n];
            for(int i = 0; i < n; ++i)
            {
                v[i] = readString();
            }
            return v;
        }

        public ObjectPrx readProxy()
        {
            string s = readString();
            return s.Length == 0 ? null : _communicator.stringToProxy(s);
        }

        internal Context readContext()
        {
            Context v = new Context();
            for(int n = readInt(); n > 0; --n)
            {
                string key = readString();
                v[key] = readString();
            }
            return v;
        }

        /// <summary>
        /// Throws the user exception that the reply holds, as its own type where this side knows it.
        /// </summary>
        public void throwException()
        {
            System.Type type = findType(readString());
            if(type == null || !typeof(UserException).IsAssignableFrom(type))
            {
                throw new UnknownUserException();
            }
            throw (UserException)System.Activator.CreateInstance(type);
        }

        internal static System.Type findType(string name)
        {
            foreach(System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
            {
                System.Type type = assembly.GetType(name);
                if(type != null)
                {
                    return type;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads an argument of a servant's method by its parameter type.
        /// </summary>
        internal object read(System.Type type)
        {
            if(type == typeof(string))
            {
                return readString();
            }
            if(type == typeof(string[]))
            {
                return readStringSeq();
            }
            if(type == typeof(int))
            {
                return readInt();
            }
            if(type == typeof(bool))
            {
                return readBool();
            }
            if(type.IsEnum)
            {
                return System.Enum.ToObject(type, readByte());
            }
            if(type == typeof(ObjectPrx))
            {
                return readProxy();
            }
            throw new MarshalException("cannot read a " + type.FullName);
        }

        /// <summary>
        /// Writes a servant's result by its return type; a structure writes itself with __write.
        /// </summary>
        internal void write(System.Type type, object v)
        {
            if(type == typeof(void))
            {
            }
            else if(type == typeof(string))
            {
                writeString((string)v);
            }
            else if(type == typeof(string[]))
            {
                writeStringSeq((string[])v);
            }
            else if(type == typeof(int))
            {
                writeInt((int)v);
            }
            else if(type == typeof(bool))
            {
                writeBool((bool)v);
            }
            else if(type.IsEnum)
            {
                writeByte(System.Convert.ToByte(v));
            }
            else
            {
                type.GetMethod("__write").Invoke(v, new object[] { this });
            }
        }
    }

    /// <summary>
    /// Finds the servant of a collocated call, or of a call that an adapter dispatches.
    /// </summary>
    public sealed class Direct
    {
        private readonly Ice.Object _servant;

        public Direct(Current current)
        {
            _servant = current.adapter.find(current.id);
            RequestFailedException ex = null;
            if(_servant == null)
            {
                ex = new ObjectNotExistException();
            }
            else if(current.facet.Length > 0)
            {
                // Servants here have only their default facet.
                ex = new FacetNotExistException();
            }
            if(ex != null)
            {
                ex.id = current.id;
                ex.facet = current.facet;
                ex.operation = current.operation;
                throw ex;
            }
        }

        public object facetServant()
        {
            return _servant;
        }

        public void destroy()
        {
            // Nothing is held for the call.
        }

        /// <summary>
        /// A servant is a ::Ice::Object and each Ice.Object interface it implements, named with
        /// its namespaces: IcePack.Admin is ::IcePack::Admin.
        /// </summary>
        internal static bool isA(object servant, string id)
        {
            if(id == "::Ice::Object")
            {
                return true;
            }
            foreach(System.Type type in servant.GetType().GetInterfaces())
            {
                if(type != typeof(Ice.Object) && typeof(Ice.Object).IsAssignableFrom(type) &&
                   "::" + type.FullName.Replace(".", "::") == id)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
