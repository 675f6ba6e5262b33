/*
 * IcePack registry stand-in: serves IcePack/Admin on the endpoints given on the command line
 * (default tcp -h localhost -p 12000), with the state loaded from the file given first (default
 * sample.registry beside the program), until an Admin shutdown ends it. See Registry.cs.
 */
using System;
using System.IO;

namespace IcePackRegistry
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.registry");
            string endpoints = args.Length > 1 ? args[1] : "tcp -h localhost -p 12000";
            Ice.Communicator communicator = new Ice.Communicator();
            try
            {
                Ice.ObjectAdapter adapter = communicator.createObjectAdapterWithEndpoints("IcePack.Registry", endpoints);
                adapter.add(new Registry(communicator, endpoints, file), "IcePack/Admin");
                adapter.activate();
                Console.WriteLine("IcePack registry stand-in ready: IcePack/Admin:" + endpoints);
                communicator.waitForShutdown();
                return 0;
            }
            catch(Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
            finally
            {
                communicator.destroy();
            }
        }
    }
}
