/*
 * Declares the Ice interfaces for an IceBox service manager and its services. Service and
 * FreezeService each add a start variant to the shared stop, shutdown has a proxy form and a
 * delegate form taking an Ice.Context, and a servant form takes Ice.Current.
 */
namespace IceBox
{
    public interface ServiceBase_Operations
    {
        void stop();
    }

    public interface Service_Operations : ServiceBase_Operations
    {
        void start(string name, Ice.Communicator communicator, string[] args);
    }

    public interface FreezeService_Operations : ServiceBase_Operations
    {
        void start(string name, Ice.Communicator communicator, string[] args, string envName);
    }

    public interface ServiceManagerPrx : Ice.ObjectPrx
    {
        void shutdown();
        void shutdown(Ice.Context __context);
    }

    public interface ServiceManager_Del : Ice.Object_Del
    {
        void shutdown(Ice.Context __context);
    }

    public interface ServiceManager_Operations
    {
        void shutdown(Ice.Current __current);
    }
}
