namespace RegistryViewer
{
    using System;
    using System.Threading;
    using System.Security.Policy;
    using System.Windows.Forms;

    /// <summary>
    /// Provides an automated infrastructure to handle the startup
    /// and shutdown procedures of the RegistryViewer application.
    /// 
    /// Startup is performed by calling the constructor, shutdown
    /// is performed by calling the method shutdown() in a graceful
    /// manner.
    /// </summary>
    class Splash
    {

        /// <summary>
        /// Inform the event window criteria used to start the splash.
        /// </summary>
        delegate void UpdateNotifier(string activity);
        delegate void CloseNotifier();

        /// <summary>
        /// A reference to the splash form thread of control.
        /// </summary>
        Thread splashThread;

        /// <summary>
        /// A reference to the splash form which controls the whole viewer
        /// startup initialization procedures.
        /// </summary>
        SplashForm splashForm;

        /// <summary>
        /// An object to share the splash form event thread of control.
        /// </summary>
        AutoResetEvent createEvent;

        /// <summary>
        /// Use this delegate in order to remotely invoke splash
        /// form update method.
        /// </summary>
        UpdateNotifier notifyUpdate;

        /// <summary>
        /// Use this delegate in order to remotely invoke splash
        /// form close method.
        /// </summary>
        CloseNotifier notifyClose;

        public Splash()
        {
            /*
             * Create the splash window handle. If this thread isn't previously
             * locked, an invalid handle exception may occur if notifyUpadate
             * is called right after its assignment.
             */
            createEvent= new AutoResetEvent(false);
            splashThread= new Thread(new ThreadStart(this.runSplash));
            splashThread.Name= "Splash-Thread";

            /*
             * This will await splash form handle creation.
             */
            splashThread.Start();
            createEvent.WaitOne();
            createEvent.Close();

            /*
             * Update the display window by remoting an invoke
             */
            notifyUpdate= new UpdateNotifier(splashForm.updateSplash);
            notifyClose= new CloseNotifier(splashForm.closeSplash);
        }

        /// <summary>
        /// Set the progress marker - which cames out as a text displayed in
        /// the splash window.
        /// </summary>
        /// <param name="activity">Informs the current activity.</param>
        public void showProgress(string activity)
        {
            if ( splashForm!=null )
            {
                string marker= activity + " ...";
                splashForm.Invoke(notifyUpdate, new object[] { marker } );
            }

        }

        /// <summary>
        /// Close the splash form, releasing the controlling thread
        /// from its spin cycle.
        /// </summary>
        public void shutdown()
        {
            if ( splashForm!=null && splashThread!=null )
            {
                /*
                 * close cycle invoke
                 */
                splashForm.Invoke(notifyClose);

                /*
                 * Await termination, so we can begin the following standard
                 * form
                 */
                splashThread.Join();
                splashThread= null;
                splashForm= null;
            }
        }

        /// <summary>
        /// Main splash form control method.
        /// </summary>
        private void runSplash()
        {
            splashForm= new SplashForm(createEvent);
            Application.Run(splashForm);
        }
    }
}
