/*
 * Routes each IcePack.Admin operation straight to a servant object in the same process instead of
 * sending a request. Every method fills a new Ice.Current with the operation name, its mode and
 * the caller's context. It then wraps the Current in an IceInternal.Direct to look up the target
 * facet servant and, if that servant implements IcePack.Admin, calls the matching method with the
 * same arguments plus the Current. The Direct is destroyed on both the success path and the
 * mismatch path. Ice.LocalException from the servant is rethrown wrapped in
 * IceInternal.NonRepeatable, and a servant of any other type produces
 * Ice.OperationNotExistException.
 */
namespace IcePack
{

/// <summary>
/// Implements Admin_Del by dispatching in-process, with __initCurrent inherited from
/// Ice.Object_DelD. The class declares no fields, so nothing is shared between calls and each
/// method stands on its own.
/// </summary>
public sealed class Admin_DelD : Ice.Object_DelD, Admin_Del
{
    /// <summary>
    /// Forwards descriptor and targets unchanged to the servant's addApplication. Nothing is
    /// returned, so success shows only as a return without an exception.
    /// </summary>
    public void addApplication(string descriptor, string[] targets, Ice.Context __context)
    {
        // A fresh Current per call means concurrent calls through this delegate never share
        // dispatch data.
        Ice.Current current = new Ice.Current();
        // The operation name stored here is what the lookup and any OperationNotExistException
        // report. Normal mode marks the call as neither idempotent nor nonmutating.
        __initCurrent(current, "addApplication", Ice.OperationMode.Normal, __context);
        // On every path the loop body ends on its first pass with a return or a throw, so it never
        // runs a second time.
        while(true)
        {
            // The Direct is built from current and owns the lookup for this one call. It must be
            // destroyed when the call ends, and each branch below does that exactly once.
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            // The object found need not implement IcePack.Admin, which is why its type is tested
            // before any cast.
            object __servant = __direct.facetServant();
            // The type test guards the cast. A servant of another type falls through to
            // OperationNotExistException rather than raising InvalidCastException.
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).addApplication(descriptor, targets, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    // Only Ice.LocalException is wrapped. Other exceptions thrown by the servant,
                    // including user exceptions, leave this method unchanged, and the finally
                    // block still runs for them.
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    // Runs after the return, the wrapped throw, or any other exception, so the
                    // Direct is released whether the servant succeeded or failed.
                    __direct.destroy();
                }
            }
            // This path never enters the try, so it releases the Direct itself before throwing.
            __direct.destroy();
            // Reports the failed call using the request's own data. For example, a call here with
            // a non-Admin servant yields an exception whose operation is "addApplication".
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Forwards the proxy as given. This method does no null or validity check, so any such rule
    /// belongs to the servant.
    /// </summary>
    public void addObject(Ice.ObjectPrx obj, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Normal mode, the same as the other add and remove operations.
        __initCurrent(current, "addObject", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).addObject(obj, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    // Same rule as every other method: a local runtime failure inside the servant
                    // reaches the caller wrapped, not as the bare LocalException.
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            // Releases the Direct before the exception is built, so the throw below cannot leave
            // it open.
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Like addObject but also passes a type string, forwarded untouched; this method does not
    /// check the string against the proxy.
    /// </summary>
    public void addObjectWithType(Ice.ObjectPrx obj, string type, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "addObjectWithType", Ice.OperationMode.Normal, __context);
        while(true)
        {
            // Each call builds its own Direct, so one method's Direct is never reused by another
            // call.
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).addObjectWithType(obj, type, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Forwards six arguments in the fixed order node, name, path, libraryPath, descriptor,
    /// targets. Five are strings, so swapping two of them would still compile but would hand the
    /// servant the wrong values.
    /// </summary>
    public void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Normal mode is recorded in the Current the servant receives.
        __initCurrent(current, "addServer", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).addServer(node, name, path, libraryPath, descriptor, targets, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Returns the servant's string directly. In the try, the return value is evaluated first, then
    /// the finally destroys the Direct, and only then does the value reach the caller.
    /// </summary>
    public string getAdapterEndpoints(string id, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Nonmutating mode, the mode used by the query operations in this class.
        __initCurrent(current, "getAdapterEndpoints", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    return ((IcePack.Admin)__servant).getAdapterEndpoints(id, current);
                }
                catch(Ice.LocalException __ex)
                {
                    // A failure while computing the return value is wrapped the same way as a
                    // failure in a void operation.
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            // Even query operations end here when the servant is not an Admin, so callers must
            // handle OperationNotExistException for reads as well.
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Takes no argument but the context. The array comes straight from the servant, and this
    /// method neither copies nor checks it, so an empty or null result passes through as is.
    /// </summary>
    public string[] getAllAdapterIds(Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Nonmutating, recorded so the servant's Current shows the call as a read.
        __initCurrent(current, "getAllAdapterIds", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    return ((IcePack.Admin)__servant).getAllAdapterIds(current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Same dispatch as getAllAdapterIds. The node-name array is passed back exactly as the servant
    /// returns it.
    /// </summary>
    public string[] getAllNodeNames(Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "getAllNodeNames", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            // The lookup happens only after __initCurrent has filled current, since the Direct is
            // constructed from it.
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    return ((IcePack.Admin)__servant).getAllNodeNames(current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Returns the servant's server-name array untouched, using the same Nonmutating dispatch.
    /// </summary>
    public string[] getAllServerNames(Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "getAllServerNames", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    return ((IcePack.Admin)__servant).getAllServerNames(current);
                }
                catch(Ice.LocalException __ex)
                {
                    // Wrapping keeps local failures distinguishable from a normal empty result.
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Passes back the servant's ServerActivation value for the named server. The name is forwarded
    /// without any check.
    /// </summary>
    public IcePack.ServerActivation getServerActivation(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "getServerActivation", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    // The cast is reached only after the type test above succeeds.
                    return ((IcePack.Admin)__servant).getServerActivation(name, current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Returns the servant's ServerDescription for name as is; this method does no lookup of its
    /// own.
    /// </summary>
    public IcePack.ServerDescription getServerDescription(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "getServerDescription", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            // The Direct is created inside the loop but, as in every method here, only once per
            // call.
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    return ((IcePack.Admin)__servant).getServerDescription(name, current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Returns the int produced by the servant. This method adds no interpretation of the value,
    /// such as treating zero specially.
    /// </summary>
    public int getServerPid(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "getServerPid", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    // The int is computed before the finally destroys the Direct.
                    return ((IcePack.Admin)__servant).getServerPid(name, current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Returns the servant's ServerState for the named server, using Nonmutating mode like the
    /// other getters.
    /// </summary>
    public IcePack.ServerState getServerState(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "getServerState", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    return ((IcePack.Admin)__servant).getServerState(name, current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    // Destroys the Direct after the state has been obtained.
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// A false result is an ordinary return value. Failures arrive instead as a wrapped
    /// LocalException or as OperationNotExistException.
    /// </summary>
    public bool pingNode(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Nonmutating, even though the servant may contact the node named here.
        __initCurrent(current, "pingNode", Ice.OperationMode.Nonmutating, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    return ((IcePack.Admin)__servant).pingNode(name, current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Takes only the descriptor string, without the targets that addApplication accepts, and
    /// forwards it unchanged.
    /// </summary>
    public void removeApplication(string descriptor, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Normal mode, matching addApplication.
        __initCurrent(current, "removeApplication", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).removeApplication(descriptor, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Forwards the proxy unchanged to the servant's removeObject. An unknown proxy is for the
    /// servant to report, not this method.
    /// </summary>
    public void removeObject(Ice.ObjectPrx obj, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "removeObject", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).removeObject(obj, current);
                    // Returns only when the servant call completes without an exception.
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Removes by name alone, forwarding it without any check.
    /// </summary>
    public void removeServer(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "removeServer", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).removeServer(name, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            // The mismatch path is identical for every operation, so only the operation name in
            // current tells one from another.
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Forwards the signal as a plain string; it is not parsed or validated here.
    /// </summary>
    public void sendSignal(string name, string signal, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Normal mode, since sending a signal is not marked as repeatable.
        __initCurrent(current, "sendSignal", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).sendSignal(name, signal, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Passes the ServerActivation value through unchanged. Any enum value, including one outside
    /// the declared members, reaches the servant.
    /// </summary>
    public void setServerActivation(string name, IcePack.ServerActivation mode, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Normal mode, unlike its getter getServerActivation, which is Nonmutating.
        __initCurrent(current, "setServerActivation", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).setServerActivation(name, mode, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Takes no arguments besides the context and returns nothing.
    /// </summary>
    public void shutdown(Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Idempotent mode is used only by shutdown and shutdownNode in this class.
        __initCurrent(current, "shutdown", Ice.OperationMode.Idempotent, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).shutdown(current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Forwards the node name to the servant's shutdownNode.
    /// </summary>
    public void shutdownNode(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        // Idempotent, like shutdown.
        __initCurrent(current, "shutdownNode", Ice.OperationMode.Idempotent, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).shutdownNode(name, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Returns the servant's bool, although the call is recorded as Normal rather than Nonmutating,
    /// because starting a server changes state.
    /// </summary>
    public bool startServer(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "startServer", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    // The bool result is produced before the finally block releases the Direct.
                    return ((IcePack.Admin)__servant).startServer(name, current);
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Void counterpart of startServer. Completion is signalled only by returning without an
    /// exception.
    /// </summary>
    public void stopServer(string name, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "stopServer", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).stopServer(name, current);
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }

    /// <summary>
    /// Forwards name, message and fd in that order. fd is an int passed with no range check, so any
    /// validation is left to the servant.
    /// </summary>
    public void writeMessage(string name, string message, int fd, Ice.Context __context)
    {
        Ice.Current current = new Ice.Current();
        __initCurrent(current, "writeMessage", Ice.OperationMode.Normal, __context);
        while(true)
        {
            IceInternal.Direct __direct = new IceInternal.Direct(current);
            object __servant = __direct.facetServant();
            if(__servant is IcePack.Admin)
            {
                try
                {
                    ((IcePack.Admin)__servant).writeMessage(name, message, fd, current);
                    // Returns only after the servant's writeMessage finishes.
                    return;
                }
                catch(Ice.LocalException __ex)
                {
                    throw new IceInternal.NonRepeatable(__ex);
                }
                finally
                {
                    __direct.destroy();
                }
            }
            // As in every other method, the Direct is released and OperationNotExistException is
            // raised with the identity, facet and "writeMessage" as the operation.
            __direct.destroy();
            Ice.OperationNotExistException __opEx = new Ice.OperationNotExistException();
            __opEx.id = current.id;
            __opEx.facet = current.facet;
            __opEx.operation = current.operation;
            throw __opEx;
        }
    }
}

}
