/*
 * Client-side proxy for the IcePack Admin interface: every remote operation comes as a pair, where
 * the short form supplies __defaultContext() and the long form does the work. The long form loops
 * until it returns, asking the base proxy for a delegate through __getDelegate, casting it to
 * Admin_Del and forwarding the arguments and context. A LocalException is handed to
 * __handleException together with a running counter, and if that call returns the loop tries
 * again. A NonRepeatable either ends the call through __rethrowException or is retried like a
 * LocalException, depending on the operation. The static casts and the stream __read/__write turn
 * a plain Ice.ObjectPrx into this proxy type.
 */
namespace IcePack
{
    /// <summary>
    /// Inherits proxy plumbing from Ice.ObjectPrxHelper, such as delegate lookup, exception
    /// handling and copying another proxy's state, and implements AdminPrx by forwarding each call
    /// to an Admin_Del delegate.
    /// </summary>
    public class AdminPrxHelper :
        Ice.ObjectPrxHelper,
        AdminPrx
    {
        /// <summary>
        /// Every one-argument-shorter overload in this class follows this shape: it only adds
        /// __defaultContext() and calls the overload that takes an explicit Ice.Context, so retry
        /// behaviour lives in one place per operation.
        /// </summary>
        public void addApplication(string descriptor, string[] targets)
        {
            addApplication(descriptor, targets, __defaultContext());
        }

        /// <summary>
        /// The retry pattern used by every long-form operation: the while(true) loop is left only
        /// by a return after a successful delegate call or by an exception escaping from one of the
        /// helpers in the catch blocks.
        /// </summary>
        public void addApplication(string descriptor, string[] targets, Ice.Context __context)
        {
            // Attempt counter threaded through __handleException. It is reset to zero on each
            // call, so retries are counted per invocation and never shared between calls.
            int __cnt = 0;
            while(true)
            {
                try
                {
                    // The operation name is passed so the base check can name the failing
                    // operation; it runs inside the try, so any LocalException it throws reaches
                    // the same handler as a transport failure.
                    __checkTwowayOnly("addApplication");
                    // The delegate is fetched afresh on every pass, so a retry after
                    // __handleException can use a delegate the base class has rebuilt instead of
                    // the one that failed.
                    Ice.Object_Del __delBase = __getDelegate();
                    // The cast depends on __createDelegateM and __createDelegateD below producing
                    // objects that are Admin_Del; a delegate of any other type would raise
                    // InvalidCastException here, which is not caught by either handler.
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.addApplication(descriptor, targets, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    // For this state-changing operation a NonRepeatable is not retried: the
                    // wrapped exception from get() is rethrown, so a call that may already have
                    // reached the server is not sent a second time.
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    // The returned counter replaces the old one; if __handleException returns
                    // instead of throwing, the loop repeats with a new delegate. For example,
                    // after two failed attempts __cnt has gone through two updates before the
                    // third try.
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void addObject(Ice.ObjectPrx obj)
        {
            addObject(obj, __defaultContext());
        }

        public void addObject(Ice.ObjectPrx obj, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("addObject");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.addObject(obj, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void addObjectWithType(Ice.ObjectPrx obj, string type)
        {
            addObjectWithType(obj, type, __defaultContext());
        }

        public void addObjectWithType(Ice.ObjectPrx obj, string type, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("addObjectWithType");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.addObjectWithType(obj, type, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets)
        {
            addServer(node, name, path, libraryPath, descriptor, targets, __defaultContext());
        }

        public void addServer(string node, string name, string path, string libraryPath, string descriptor, string[] targets, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("addServer");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.addServer(node, name, path, libraryPath, descriptor, targets, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public string getAdapterEndpoints(string id)
        {
            return getAdapterEndpoints(id, __defaultContext());
        }

        /// <summary>
        /// Read-only lookup: unlike the add and remove operations, a NonRepeatable here is
        /// unwrapped and sent through the same __handleException path as a LocalException, so it
        /// may be retried.
        /// </summary>
        public string getAdapterEndpoints(string id, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getAdapterEndpoints");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getAdapterEndpoints(id, __context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    // Unwrapping with get() lets the retry logic see the underlying
                    // LocalException, and the shared counter means a NonRepeatable and a plain
                    // LocalException both count towards the same attempt total.
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public string[] getAllAdapterIds()
        {
            return getAllAdapterIds(__defaultContext());
        }

        /// <summary>
        /// Takes no arguments besides the context; the string array comes straight from the
        /// delegate and is returned unchanged.
        /// </summary>
        public string[] getAllAdapterIds(Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getAllAdapterIds");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getAllAdapterIds(__context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public string[] getAllNodeNames()
        {
            return getAllNodeNames(__defaultContext());
        }

        public string[] getAllNodeNames(Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getAllNodeNames");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getAllNodeNames(__context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public string[] getAllServerNames()
        {
            return getAllServerNames(__defaultContext());
        }

        public string[] getAllServerNames(Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getAllServerNames");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getAllServerNames(__context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public IcePack.ServerActivation getServerActivation(string name)
        {
            return getServerActivation(name, __defaultContext());
        }

        /// <summary>
        /// Same retrying read pattern as the other queries; the ServerActivation value is whatever
        /// the delegate returns for the given server name.
        /// </summary>
        public IcePack.ServerActivation getServerActivation(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getServerActivation");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getServerActivation(name, __context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public IcePack.ServerDescription getServerDescription(string name)
        {
            return getServerDescription(name, __defaultContext());
        }

        public IcePack.ServerDescription getServerDescription(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getServerDescription");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getServerDescription(name, __context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public int getServerPid(string name)
        {
            return getServerPid(name, __defaultContext());
        }

        /// <summary>
        /// Returns the delegate's int result directly; this proxy adds no interpretation or range
        /// check of its own.
        /// </summary>
        public int getServerPid(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getServerPid");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getServerPid(name, __context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public IcePack.ServerState getServerState(string name)
        {
            return getServerState(name, __defaultContext());
        }

        public IcePack.ServerState getServerState(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("getServerState");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.getServerState(name, __context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public bool pingNode(string name)
        {
            return pingNode(name, __defaultContext());
        }

        /// <summary>
        /// Retried on NonRepeatable like the other queries, so a boolean result can come from a
        /// later attempt than the first.
        /// </summary>
        public bool pingNode(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("pingNode");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.pingNode(name, __context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void removeApplication(string descriptor)
        {
            removeApplication(descriptor, __defaultContext());
        }

        /// <summary>
        /// Mutating operation, so it uses the non-retrying NonRepeatable path: one possibly
        /// delivered request is never repeated by this loop.
        /// </summary>
        public void removeApplication(string descriptor, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("removeApplication");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.removeApplication(descriptor, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void removeObject(Ice.ObjectPrx obj)
        {
            removeObject(obj, __defaultContext());
        }

        /// <summary>
        /// Takes the object's proxy itself as the argument; the delegate receives it as-is, along
        /// with the context.
        /// </summary>
        public void removeObject(Ice.ObjectPrx obj, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("removeObject");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.removeObject(obj, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void removeServer(string name)
        {
            removeServer(name, __defaultContext());
        }

        public void removeServer(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("removeServer");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.removeServer(name, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void sendSignal(string name, string signal)
        {
            sendSignal(name, signal, __defaultContext());
        }

        /// <summary>
        /// Both the server name and the signal string are forwarded untouched; the loop follows the
        /// non-retrying NonRepeatable path of the other mutating calls.
        /// </summary>
        public void sendSignal(string name, string signal, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("sendSignal");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.sendSignal(name, signal, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void setServerActivation(string name, IcePack.ServerActivation mode)
        {
            setServerActivation(name, mode, __defaultContext());
        }

        /// <summary>
        /// The activation mode enum is passed straight through; a NonRepeatable is rethrown rather
        /// than retried.
        /// </summary>
        public void setServerActivation(string name, IcePack.ServerActivation mode, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("setServerActivation");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.setServerActivation(name, mode, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void shutdown()
        {
            shutdown(__defaultContext());
        }

        /// <summary>
        /// Unlike every other operation here, this one calls no __checkTwowayOnly before fetching
        /// the delegate, and it retries on NonRepeatable as well as on LocalException.
        /// </summary>
        public void shutdown(Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.shutdown(__context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    // Handled like a LocalException, so shutdown may be attempted again after a
                    // failure that __handleException does not treat as final.
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void shutdownNode(string name)
        {
            shutdownNode(name, __defaultContext());
        }

        /// <summary>
        /// Keeps the two-way check but shares shutdown's handling of NonRepeatable, passing it to
        /// __handleException instead of rethrowing.
        /// </summary>
        public void shutdownNode(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("shutdownNode");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.shutdownNode(name, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __cnt = __handleException(__ex.get(), __cnt);
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public bool startServer(string name)
        {
            return startServer(name, __defaultContext());
        }

        /// <summary>
        /// Returns a bool like the queries, yet NonRepeatable is rethrown here, so a start request
        /// that may have reached the server is never issued twice by this loop.
        /// </summary>
        public bool startServer(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("startServer");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    return __del.startServer(name, __context);
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void stopServer(string name)
        {
            stopServer(name, __defaultContext());
        }

        public void stopServer(string name, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("stopServer");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.stopServer(name, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        public void writeMessage(string name, string message, int fd)
        {
            writeMessage(name, message, fd, __defaultContext());
        }

        /// <summary>
        /// The name, message and int argument are forwarded in order; no validation of the int is
        /// done on this side.
        /// </summary>
        public void writeMessage(string name, string message, int fd, Ice.Context __context)
        {
            int __cnt = 0;
            while(true)
            {
                try
                {
                    __checkTwowayOnly("writeMessage");
                    Ice.Object_Del __delBase = __getDelegate();
                    Admin_Del __del = (Admin_Del)__delBase;
                    __del.writeMessage(name, message, fd, __context);
                    return;
                }
                catch(IceInternal.NonRepeatable __ex)
                {
                    __rethrowException(__ex.get());
                }
                catch(Ice.LocalException __ex)
                {
                    __cnt = __handleException(__ex, __cnt);
                }
            }
        }

        /// <summary>
        /// Factory overridden for the base class when it builds the delegate that __getDelegate
        /// returns; returning Admin_DelM is what makes the Admin_Del casts above valid.
        /// </summary>
        protected override Ice.Object_DelM __createDelegateM()
        {
            return new Admin_DelM();
        }

        /// <summary>
        /// Second delegate factory the base class may use instead of __createDelegateM; it too must
        /// yield an Admin_Del for the casts in the operations to succeed.
        /// </summary>
        protected override Ice.Object_DelD __createDelegateD()
        {
            return new Admin_DelD();
        }

        /// <summary>
        /// Type-checked conversion. A null input yields null without any remote call.
        /// </summary>
        public static IcePack.AdminPrx checkedCast(Ice.ObjectPrx __obj)
        {
            if(__obj == null)
            {
                return null;
            }
            // A proxy that already implements AdminPrx is returned as the same object, skipping
            // the remote type check entirely.
            if(__obj is IcePack.AdminPrx)
            {
                return (IcePack.AdminPrx)__obj;
            }
            // Asks the target whether it implements the type id "::IcePack::Admin"; this is a
            // remote call, so it can throw LocalException, which is not caught here.
            if(__obj.ice_isA("::IcePack::Admin"))
            {
                // A fresh helper takes over the target's state through __copyFrom, so the returned
                // proxy is a new object rather than the one passed in.
                IcePack.AdminPrxHelper __h = new IcePack.AdminPrxHelper();
                __h.__copyFrom(__obj);
                return __h;
            }
            // A target that denies the type yields null instead of an exception, so callers must
            // test the result.
            return null;
        }

        /// <summary>
        /// Facet variant: it does not short-circuit on an existing AdminPrx, because the facet
        /// appended below gives a different target that must be checked on its own.
        /// </summary>
        public static IcePack.AdminPrx checkedCast(Ice.ObjectPrx __obj, string __facet)
        {
            if(__obj == null)
            {
                return null;
            }
            // The type check and the copy both use __d, the proxy for the named facet, not the
            // original __obj.
            Ice.ObjectPrx __d = __obj.ice_appendFacet(__facet);
            try
            {
                // The remote type check on the facet; only FacetNotExistException is swallowed
                // below, any other exception propagates to the caller.
                if(__d.ice_isA("::IcePack::Admin"))
                {
                    IcePack.AdminPrxHelper __h = new IcePack.AdminPrxHelper();
                    __h.__copyFrom(__d);
                    return __h;
                }
            }
            catch(Ice.FacetNotExistException)
            {
            }
            // Reached when the facet exists but is not an Admin, or when it does not exist at all;
            // both cases give null.
            return null;
        }

        /// <summary>
        /// Unchecked conversion: no remote call and no type test, so a wrong target only shows up
        /// when an operation is invoked on the result. Null still maps to null.
        /// </summary>
        public static IcePack.AdminPrx uncheckedCast(Ice.ObjectPrx __obj)
        {
            if(__obj == null)
            {
                return null;
            }
            // A new helper is always built, even if __obj already is an AdminPrx, so the result is
            // never the same object as the input.
            IcePack.AdminPrxHelper __h = new IcePack.AdminPrxHelper();
            __h.__copyFrom(__obj);
            return __h;
        }

        /// <summary>
        /// Facet form of the unchecked cast: the returned proxy addresses the appended facet, with
        /// no check that the facet exists or is an Admin.
        /// </summary>
        public static IcePack.AdminPrx uncheckedCast(Ice.ObjectPrx __obj, string __facet)
        {
            if(__obj == null)
            {
                return null;
            }
            Ice.ObjectPrx __d = __obj.ice_appendFacet(__facet);
            IcePack.AdminPrxHelper __h = new IcePack.AdminPrxHelper();
            __h.__copyFrom(__d);
            return __h;
        }

        /// <summary>
        /// Marshals the proxy through the stream's generic proxy writer; no Admin-specific data is
        /// written.
        /// </summary>
        public static void __write(IceInternal.BasicStream __os, IcePack.AdminPrx __v)
        {
            __os.writeProxy(__v);
        }

        /// <summary>
        /// Unmarshals a proxy written by __write or any compatible writer, wrapping it in a new
        /// helper without a remote type check.
        /// </summary>
        public static IcePack.AdminPrx __read(IceInternal.BasicStream __is)
        {
            Ice.ObjectPrx proxy = __is.readProxy();
            // A null proxy read from the stream is passed on as null instead of being wrapped in
            // an empty helper.
            if(proxy != null)
            {
                IcePack.AdminPrxHelper result = new IcePack.AdminPrxHelper();
                result.__copyFrom(proxy);
                return result;
            }
            return null;
        }
    }

}
