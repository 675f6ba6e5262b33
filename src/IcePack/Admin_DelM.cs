/*
 * Client-side marshaling of administrative remote calls. Each method takes an IceInternal.Outgoing
 * from getOutgoing with its operation name, mode and context, writes its arguments to the request
 * stream, and sends it with invoke. It then decodes either a result or an exception from the reply
 * stream. Nonmutating is used for read-only queries, Idempotent for the two shutdown calls and
 * Normal for the rest. A false return from invoke means the reply carries a user exception: only
 * the exceptions each operation lists pass through, and any other user exception becomes
 * Ice.UnknownUserException. Every method hands its Outgoing back through reclaimOutgoing in a
 * finally block, whichever way it exits.
 */
namespace IcePack
{

/// <summary>
/// Implements Admin_Del on top of Ice.Object_DelM, which supplies getOutgoing and reclaimOutgoing.
/// The class declares no fields, so all per-call state lives in the Outgoing obtained for that
/// call.
/// </summary>
public sealed class Admin_DelM : Ice.Object_DelM, Admin_Del
{
    /// <summary>
    /// Sends the descriptor string followed by the targets sequence. The receiver must read them in
    /// this same order, because the stream carries positions only, not field names.
    /// </summary>
    public void addApplication(string descriptor, string[] targets, Ice.Context __context)
    {
        // The Outgoing is obtained before the try, so the finally block only ever reclaims one
        // that was actually handed out; if getOutgoing itself throws, nothing is reclaimed.
        IceInternal.Outgoing __og = getOutgoing("addApplication", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(descriptor);
            __os.writeStringSeq(targets);
            // A false result means the server answered with a user exception instead of a normal
            // reply. On true, this void operation has nothing more to decode and simply returns.
            if(!__og.invoke())
            {
                try
                {
                    // throwException decodes the exception carried in the reply and throws it, so
                    // the catch clauses below can sort it by type.
                    __is.throwException();
                }
                catch(IcePack.DeploymentException)
                {
                    // DeploymentException is the one user exception this operation declares, so it
                    // is rethrown with the bare throw, which keeps its original stack.
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                // Reached when the decoded user exception was not one of those declared above. It
                // was swallowed by the empty catch and is replaced here, so callers see only
                // declared exceptions or this generic one.
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            // Runs on the normal return and on every exception path, so the Outgoing is handed
            // back whether the call succeeds or throws.
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends only the proxy. Two user exceptions are declared, ObjectDeploymentException and
    /// ObjectExistsException, and both are rethrown as they are.
    /// </summary>
    public void addObject(Ice.ObjectPrx obj, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("addObject", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeProxy(obj);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.ObjectDeploymentException)
                {
                    throw;
                }
                catch(IcePack.ObjectExistsException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                // Any user exception other than the two above ends here as
                // Ice.UnknownUserException.
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Like addObject, but the type string is written after the proxy. Only ObjectExistsException
    /// is declared here, so any other user exception the server sends is reported as
    /// UnknownUserException.
    /// </summary>
    public void addObjectWithType(Ice.ObjectPrx obj, string type, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("addObjectWithType", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeProxy(obj);
            // The type must follow the proxy, because that is the order in which the receiver
            // decodes the two values.
            __os.writeString(type);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.ObjectExistsException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends six values in a fixed order: node, name, path, libraryPath, descriptor and then the
    /// targets sequence. The first five are all strings, so swapping any two writes would still
    /// encode cleanly but would silently misassign the fields on the receiving side.
    /// </summary>
    public void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("addServer", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(node);
            __os.writeString(name);
            __os.writeString(path);
            __os.writeString(libraryPath);
            __os.writeString(descriptor);
            __os.writeStringSeq(targets);
            // Both DeploymentException and NodeUnreachableException pass through unchanged; every
            // other user exception becomes UnknownUserException.
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.DeploymentException)
                {
                    throw;
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// A read-only query sent as Nonmutating. It sends the adapter id and gets back a single
    /// string.
    /// </summary>
    public string getAdapterEndpoints(string id, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getAdapterEndpoints", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(id);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.AdapterNotExistException)
                {
                    throw;
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
            // Reached only after a normal reply. A LocalException raised while decoding the result
            // is wrapped in IceInternal.NonRepeatable, which keeps it separate from failures that
            // invoke itself raises.
            try
            {
                string __ret;
                __ret = __is.readString();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                // The original LocalException is kept inside the wrapper so the underlying cause
                // is not lost.
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Takes no arguments, so only the reply stream is fetched and nothing is written to the
    /// request.
    /// </summary>
    public string[] getAllAdapterIds(Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getAllAdapterIds", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __is = __og.istr();
            // No user exceptions are declared, so a user-exception reply becomes
            // UnknownUserException without decoding it.
            if(!__og.invoke())
            {
                throw new Ice.UnknownUserException();
            }
            try
            {
                string[] __ret;
                // The reply body is a single string sequence holding all the adapter ids.
                __ret = __is.readStringSeq();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                // Decoding failures are wrapped the same way as in the other result-returning
                // methods.
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Has the same shape as getAllAdapterIds and differs only in the operation name; the result is
    /// a sequence of node names.
    /// </summary>
    public string[] getAllNodeNames(Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getAllNodeNames", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __is = __og.istr();
            // No declared user exceptions, so any user-exception reply becomes
            // UnknownUserException directly.
            if(!__og.invoke())
            {
                throw new Ice.UnknownUserException();
            }
            try
            {
                string[] __ret;
                __ret = __is.readStringSeq();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Has the same shape as getAllAdapterIds and getAllNodeNames; the reply is a sequence of
    /// server names.
    /// </summary>
    public string[] getAllServerNames(Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getAllServerNames", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __is = __og.istr();
            if(!__og.invoke())
            {
                throw new Ice.UnknownUserException();
            }
            try
            {
                string[] __ret;
                __ret = __is.readStringSeq();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Declares NodeUnreachableException and ServerNotExistException, the pair shared by most of
    /// the per-server queries and commands below.
    /// </summary>
    public IcePack.ServerActivation getServerActivation(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getServerActivation", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
            try
            {
                IcePack.ServerActivation __ret;
                // The enum travels as a single byte and is cast back here. The C# enum cast does
                // no range check, so a byte with no matching member gives an unnamed
                // ServerActivation value rather than an error.
                __ret = (IcePack.ServerActivation)__is.readByte();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends the server name and decodes a ServerDescription from the reply.
    /// </summary>
    public IcePack.ServerDescription getServerDescription(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getServerDescription", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
            try
            {
                // The result is created empty and then filled by __read, which consumes its fields
                // from the reply stream in order.
                IcePack.ServerDescription __ret = new IcePack.ServerDescription();
                __ret.__read(__is);
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends the server name and gets the pid back as one int. The declared exceptions are the same
    /// two as in the other per-server queries.
    /// </summary>
    public int getServerPid(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getServerPid", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
            try
            {
                int __ret;
                // The result is one 32-bit int, read only after invoke has reported a normal
                // reply.
                __ret = __is.readInt();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Decodes ServerState the same way getServerActivation decodes its enum.
    /// </summary>
    public IcePack.ServerState getServerState(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("getServerState", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
            try
            {
                IcePack.ServerState __ret;
                // This is a one-byte unchecked cast, as in getServerActivation, so an out-of-range
                // byte becomes an unnamed ServerState value.
                __ret = (IcePack.ServerState)__is.readByte();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Declares NodeNotExistException instead of NodeUnreachableException. An unknown node
    /// therefore arrives as that exception, while any other outcome comes back as the boolean
    /// result.
    /// </summary>
    public bool pingNode(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("pingNode", Ice.OperationMode.Nonmutating, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
            try
            {
                bool __ret;
                // The bool is the whole reply body.
                __ret = __is.readBool();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends only the descriptor string; DeploymentException is the only declared exception.
    /// </summary>
    public void removeApplication(string descriptor, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("removeApplication", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(descriptor);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.DeploymentException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends the proxy and declares ObjectNotExistException, the counterpart of addObject's
    /// ObjectExistsException.
    /// </summary>
    public void removeObject(Ice.ObjectPrx obj, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("removeObject", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeProxy(obj);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.ObjectNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Declares three exceptions, DeploymentException, NodeUnreachableException and
    /// ServerNotExistException, and rethrows each one unchanged.
    /// </summary>
    public void removeServer(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("removeServer", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.DeploymentException)
                {
                    throw;
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Writes the server name and then the signal string. BadSignalException is declared alongside
    /// the usual node and server exceptions.
    /// </summary>
    public void sendSignal(string name, string signal, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("sendSignal", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            __os.writeString(signal);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.BadSignalException)
                {
                    throw;
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Writes the name and then the mode; this is the write-side counterpart of
    /// getServerActivation.
    /// </summary>
    public void setServerActivation(string name, IcePack.ServerActivation mode, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("setServerActivation", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            // The enum is narrowed to one byte with an unchecked cast, the same encoding that
            // getServerActivation reads back.
            __os.writeByte((byte)mode);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Takes no arguments and declares no exceptions, so neither stream is fetched. It is sent as
    /// Idempotent, and a false invoke still ends in UnknownUserException.
    /// </summary>
    public void shutdown(Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("shutdown", Ice.OperationMode.Idempotent, __context);
        try
        {
            if(!__og.invoke())
            {
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sent as Idempotent with the node name. NodeNotExistException is the only declared exception,
    /// as in pingNode.
    /// </summary>
    public void shutdownNode(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("shutdownNode", Ice.OperationMode.Idempotent, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends the server name and decodes a bool result once the reply succeeds. It declares the
    /// same two exceptions as stopServer.
    /// </summary>
    public bool startServer(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("startServer", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
            try
            {
                bool __ret;
                // The bool is decoded only after a normal reply; any decoding failure is wrapped
                // as NonRepeatable below.
                __ret = __is.readBool();
                return __ret;
            }
            catch(Ice.LocalException __ex)
            {
                throw new IceInternal.NonRepeatable(__ex);
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Sends the server name and returns nothing. It declares NodeUnreachableException and
    /// ServerNotExistException.
    /// </summary>
    public void stopServer(string name, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("stopServer", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }

    /// <summary>
    /// Writes the name, then the message, then the int, in the order the receiver must decode them.
    /// </summary>
    public void writeMessage(string name, string message, int fd, Ice.Context __context)
    {
        IceInternal.Outgoing __og = getOutgoing("writeMessage", Ice.OperationMode.Normal, __context);
        try
        {
            IceInternal.BasicStream __os = __og.ostr();
            IceInternal.BasicStream __is = __og.istr();
            __os.writeString(name);
            __os.writeString(message);
            // The int is written last, after the two strings, and travels as a plain 32-bit value.
            __os.writeInt(fd);
            if(!__og.invoke())
            {
                try
                {
                    __is.throwException();
                }
                catch(IcePack.NodeUnreachableException)
                {
                    throw;
                }
                catch(IcePack.ServerNotExistException)
                {
                    throw;
                }
                catch(Ice.UserException)
                {
                }
                // Any undeclared user exception is reported as UnknownUserException, the same as
                // in every other operation here.
                throw new Ice.UnknownUserException();
            }
        }
        finally
        {
            reclaimOutgoing(__og);
        }
    }
}

}
