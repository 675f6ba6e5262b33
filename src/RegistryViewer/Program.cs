/*
 * Connects to the IcePack admin object named by the first command-line argument, or by the default
 * proxy when none is given, then builds the main form behind a splash screen and runs it until it
 * closes. Any failure along the way closes the splash, shows the exception in a message box and
 * returns 1. The communicator is destroyed on both paths.
 */
namespace RegistryViewer
{
    using System;
    using System.Windows.Forms;

    using IcePack;

    /// <summary>
    /// Starts the viewer on the registry whose admin proxy is given on the command line.
    /// </summary>
    static class Program
    {
        const string defaultProxy= "IcePack/Admin:tcp -h localhost -p 12000";

        [STAThread]
        static int Main(string[] args)
        {
            Ice.Communicator communicator= new Ice.Communicator();
            Splash splash= null;
            try
            {
                string proxy= args.Length>0 ? args[0] : defaultProxy;
                // checkedCast calls the remote object, so an unreachable registry throws here and
                // is caught below; a reachable object of another type gives null.
                AdminPrx admin= AdminPrxHelper.checkedCast(communicator.stringToProxy(proxy));
                if ( admin==null )
                    throw new ArgumentException("'" + proxy + "' is not an IcePack Admin object");

                splash= new Splash();
                MainForm mainForm= new MainForm(admin, splash);
                mainForm.setup();
                splash.shutdown();
                Application.Run(mainForm);
                return 0;
            }
            catch ( Exception ex )
            {
                // splash is still null if the failure came before it was built, and still showing
                // if setup threw.
                if ( splash!=null )
                    splash.shutdown();
                string msg= "The Ice Registry could not be reached:\r\n" +
                            "Exception: " + ex.ToString() + "\r\n";
                MessageBox.Show(msg,
                                "Error: " + "Exception during Registry-Viewer start",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return 1;
            }
            finally
            {
                communicator.destroy();
            }
        }
    }
}
