namespace RegistryViewer
{
    using System.Windows.Forms;
    using System.Resources;

    using System;
    using System.Threading;
    using System.Diagnostics;

    using Ice;
    using IcePack;

    /// <summary>
    /// Provides a thread of control to poll the states of the items
    /// displayed in the registry viewer.
    /// </summary>
    class Updater
    {
        /// <summary>
        /// The thread sleep time (between state polls) expressed in
        /// milliseconds.
        /// </summary>
        const int sleepMillis= 5000;
        /// <summary>
        /// The maximum time to wait for the updater thread to terminate
        /// (expressed in milliseconds).
        /// </summary>
        const int joinMillis= 100000;

        /// <summary>
        /// A reference to the main form window.
        /// </summary>
        MainForm mainForm;

        /// <summary>
        /// A reference to the updater thread.
        /// </summary>
        Thread thread;

        /// <summary>
        /// The tree node from where updating will be stated.
        /// </summary>
        TreeNode root;

        /// <summary>
        /// Use this delegate the remotely invoke the update operation
        /// in the main form window.
        /// </summary>
        UpdateNotifier notifyUpdate;

        /// <summary>
        /// Use this delegate the remotely invoke the shutdown operation
        /// in the main form window.
        /// </summary>
        ShutdownNotifier notifyShutdown;

        /// <summary>
        /// Updater controlling flag. Signals the updater to stop.
        /// </summary>
        bool stopped;

        delegate void UpdateNotifier(TreeNode node);
        delegate void ShutdownNotifier();

        public Updater(MainForm parent)
        {
            mainForm= parent;
            thread= null;
            root= null;
            notifyUpdate= new UpdateNotifier(mainForm.updateTreeNode);
            notifyShutdown= new ShutdownNotifier(mainForm.shutdown);
            stopped= true;
        }

        /// <summary>
        /// Start the updater.
        /// </summary>
        /// <param name="rootNode">The initial node to be polled.</param>
        public void start(TreeNode rootNode)
        {
            root= rootNode;
            stopped= false;
            thread= new Thread(new ThreadStart(this.runUpdater));
            thread.Start();
        }

        /// <summary>
        /// Stop the updater.
        /// </summary>
        public void stop()
        {
            if ( thread!=null && thread.IsAlive )
            {
                stopped= true;
                thread.Interrupt();

                if ( ! thread.Join(joinMillis) )
                {
                    Debug.Fail("Updater terminate error",
                               "Updater.stop(): thread.Join(joinMillis) - " +
                                   "thread termination did timeout.\r\n" +
                                   "ThreadState: " + thread.ThreadState);
                    thread.Abort();
                    thread.Join();
                }
                thread= null;
            }       
        }

        /// <summary>
        /// Depth first tree traversal, polling the item states of the
        /// tagged items (that are a subclass of IceRegistryItem).
        /// </summary>
        /// <param name="node">Parent tree node.</param>
        private void traverse(TreeNode node)
        {
            if ( node!=null && ! stopped )
            {
                check(node);

                traverse(node.FirstNode);
                traverse(node.NextNode);
            }
        }

        /// <summary>
        /// Polls the item state of the current tree node, notifying
        /// the main window of any state change.
        /// </summary>
        /// <param name="node"></param>
        private void check(TreeNode node)
        {
            DisplayHelper helper= (DisplayHelper)node.Tag;

            /*
             * Some nodes are just leaves, so they are not backed
             * up by some IceRegistryItem instances, thus they should
             * be ignored
             */
            if ( helper.item==null )
                return;
            
            IceRegistryItem item= helper.item;

            /*
             * Some nodes e.g., connection-error nodes, do not contain
             * states (e.g., node-node, node-server) thus should be
             * ignored.
             */
            if ( ! item.checkState )
                return;

            /*
             * Do not poll all at once, rather wait some millis between
             * every test.
             */
            Thread.Sleep(sleepMillis);

            /*
             * If something happen (e.g., an exception into another
             * thread), while this thread is taking a nap, do not perform
             * another poll.
             */
            if ( ! stopped )
            {
                /*
                 * Poll and compare states
                 */
                ItemState current= item.getState();
                if ( item.updateState()!=current )
                    mainForm.Invoke(notifyUpdate, new object[]{ node });
            }
        }

        /// <summary>
        /// Main updater thread.
        /// </summary>
        private void runUpdater()
        {
            while ( ! stopped )
            {
                try
                {
                    traverse(root);
                }
                catch ( ThreadInterruptedException )
                {
                    /*
                     * Expected upon closing, nothing to be done.
                     */
                }
                catch ( System.Exception ex )
                {
                    string msg= "The Ice Registry could not be reached:\r\n" +
                                "Exception: " + ex.ToString() + "\r\n***" +
                                "The Ice Registry-Viewer will be terminated***\r\n";
                    MessageBox.Show(msg,
                                    "Error: " + "Exception in Updater",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    mainForm.BeginInvoke(notifyShutdown);
                    stopped= true;
                }
            }
        }
    }
}
