namespace RegistryViewer
{
    using System.Windows.Forms;
    using System.Reflection;
    using System.Resources;

    using System;
    using System.Drawing;
    using System.IO;
    using System.Threading;

    using Ice;
    using IcePack;
    using Utils;

    /// <summary>
    /// Our main window. Controls a tree view where Ice nodes and servers
    /// are placed, also contains a list view to display currently selected
    /// item properties.
    /// </summary>
    class MainForm : Form
    {
        /// <summary>
        /// The list of icons used in this form (to be setup as a resource file
        /// by either Visual Studio of the Ice distribution.
        /// </summary>
        public static string[] icons= {
                                        "adapter",
                                        "adaptercomp",
                                        "bell",
                                        "error",
                                        "gears",
                                        "nodecomp",
                                        "object",
                                        "ping",
                                        "question",
                                        "refresh",
                                        "registry",
                                        "send",
                                        "servercomp",
                                        "shutdown",
                                        "start",
                                        "stop",
                                        "traficgreen",
                                        "traficred",
                                        "world"
        };
                                                

        /// <summary>
        /// The tool bar, to inform commonly used commands.
        /// </summary>
        ToolBar toolBar;

        /// <summary>
        /// The status bar, to inform actions related to the current selected
        /// element in the tree view.
        /// </summary>
        StatusBar statusBar;

        /// <summary>
        /// The main menu. NOt much actually used.
        /// </summary>
        MainMenu mainMenu;

        /// <summary>
        /// A panel control to work as a container of the tree and list views.
        /// </summary>
        Panel panel;

        /// <summary>
        /// The tree view. The main point of attention in this app.
        /// </summary>
        TreeView treeView;
        /// <summary>
        /// Where the current selected tree node details are displayed.
        /// </summary>
        ListView listView;

        /// <summary>
        /// The file menu. Here is were hidden exit commands are issued.
        /// </summary>
        MenuItem menuItemFile;

        /// <summary>
        /// Graphically terminate the whole viewer.
        /// </summary>
        MenuItem menuItemExit;

        /// <summary>
        /// Controls the view between the tree and the list view.
        /// This way the user can resize both adaptively.
        /// </summary>
        Splitter splitter;

        /// <summary>
        /// The quick action context menu.
        /// </summary>
        ContextMenu treeViewContextMenu;

        /// <summary>
        /// Contextual command: ping Ice node.
        /// </summary>
        MenuItem nodePing;

        /// <summary>
        /// Contextual command: shutdown Ice node.
        /// </summary>
        MenuItem nodeShutdown;

        /// <summary>
        /// Contextual command: start Ice server.
        /// </summary>
        MenuItem serverStart;

        /// <summary>
        /// Contextual command: stop Ice server.
        /// </summary>
        MenuItem serverStop;

        /// <summary>
        /// Contextual command: send message to Ice server.
        /// </summary>
        MenuItem serverMessage;

        /// <summary>
        /// The list of icons contained into the 'icon' string array.
        /// </summary>
        ImageList imageList;

        /// <summary>
        /// Standard pong form. Inform components are online and their
        /// state.
        /// </summary>
        PingForm pingForm;

        /// <summary>
        /// Provides a dialog box to compose the message to send.
        /// </summary>
        MessageForm messageDialog;

        /// <summary>
        /// A thread which stated from the root tree node, polls all Ice
        /// running components states, informing this form about component
        /// state changes.
        /// </summary>
        Updater updater;

        /// <summary>
        /// The precious link to the Ice Registry.
        /// </summary>
        AdminPrx admin;

        /// <summary>
        /// A reference to the splash form handler.
        /// </summary>
        Splash splash;

        /// <summary>
        /// A reference to the currently selected tree node.
        /// </summary>
        TreeNode selectedNode;

        /// <summary>
        /// Use the delegate to operate the updater thread, thus assuring mutual
        /// exclusion.
        /// </summary>
        ProgressNotifier notifyProgress;

        /// <summary>
        /// Inform the initialization controller (splash form) about our progress
        /// during the intialization process.
        /// </summary>
        public delegate void ProgressNotifier(string activity);

        /// <summary>
        /// The insert presenter.
        /// </summary>
        InsertPresenter insertPresenter;

        /// <summary>
        /// The update presenter.
        /// </summary>
        UpdatePresenter updatePresenter;
        /// <summary>
        /// Construct the main window for the registry viewer.
        /// </summary>
        /// <param name="adminPrx">A connection to the Ice Registry.</param>
        /// <param name="splashHelper">A splash form controller.</param>
        public MainForm(AdminPrx adminPrx, Splash splashHelper)
        {
            InitializeComponent();

            admin= adminPrx;
            splash= splashHelper;
        }

        private void InitializeComponent()
        {
            this.splitter = new System.Windows.Forms.Splitter();
            this.menuItemExit = new System.Windows.Forms.MenuItem();
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.listView = new System.Windows.Forms.ListView();
            this.treeView = new System.Windows.Forms.TreeView();
            this.panel = new System.Windows.Forms.Panel();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.toolBar = new System.Windows.Forms.ToolBar();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitter
            // 
            this.splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter.Location = new System.Drawing.Point(261, 1);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(3, 338);
            this.splitter.TabIndex = 1;
            this.splitter.TabStop = false;
            // 
            // menuItemExit
            // 
            this.menuItemExit.Index = 0;
            this.menuItemExit.Text = "Exit";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExitClick);
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.menuItemExit});
            this.menuItemFile.Text = "File";
            // 
            // listView
            // 
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.Location = new System.Drawing.Point(264, 1);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(443, 338);
            this.listView.TabIndex = 2;
            // 
            // treeView
            // 
            this.treeView.BackColor = System.Drawing.SystemColors.Window;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView.ImageIndex = -1;
            this.treeView.Location = new System.Drawing.Point(1, 1);
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = -1;
            this.treeView.Size = new System.Drawing.Size(260, 338);
            this.treeView.TabIndex = 0;
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewMouseDown);
            this.treeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeViewMouseUp);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewAfterSelect);
            // 
            // panel
            // 
            this.panel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                this.listView,
                                                                                this.splitter,
                                                                                this.treeView});
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.DockPadding.All = 1;
            this.panel.Location = new System.Drawing.Point(0, 48);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(712, 344);
            this.panel.TabIndex = 13;
            // 
            // mainMenu
            // 
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.menuItemFile});
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 392);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(712, 22);
            this.statusBar.TabIndex = 12;
            // 
            // toolBar
            // 
            this.toolBar.AllowDrop = true;
            this.toolBar.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.toolBar.ButtonSize = new System.Drawing.Size(39, 40);
            this.toolBar.DropDownArrows = true;
            this.toolBar.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.Name = "toolBar";
            this.toolBar.ShowToolTips = true;
            this.toolBar.Size = new System.Drawing.Size(712, 48);
            this.toolBar.TabIndex = 11;
            this.toolBar.Wrappable = false;
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(712, 414);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.panel,
                                                                          this.statusBar,
                                                                          this.toolBar});
            this.Menu = this.mainMenu;
            this.Name = "MainForm";
            this.Text = "Ice-Registry Viewer";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFormClosing);
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Main initialization method. Is to be called right after the constructor. Does not
        /// use standard form constructor approach due to the Visual Studio design issues.
        /// 
        /// Setup the visual controls and fill the tree view. Also setup the ping form and
        /// spawn the update thread.
        /// </summary>
        public void setup()
        {
            notifyProgress= new ProgressNotifier(splash.showProgress);

            /*
             * Some initialization messages, followed by small sleep time, so initialization
             * seems to take longer...
             */
            notifyProgress("Setting up visual controls");
            insertPresenter= new InsertPresenter(treeView);
            updatePresenter= new UpdatePresenter(listView);
            setupImageList();
            setupToolBar();
            setupTreeView();
            setupListView();

            Thread.Sleep(400);
            notifyProgress("Filling the TreeView control");
            insertPresenter.fillTree(admin, notifyProgress);

            notifyProgress("Setting up the Registry ping form");
            pingForm= new PingForm(admin);
            messageDialog= new MessageForm();

            Thread.Sleep(200);
            notifyProgress("Starting the update thread");
            updater= new Updater(this);
            updater.start(treeView.Nodes[0]);

            Thread.Sleep(200);
            notifyProgress("Initialize finished");

            /*
             * Need some time for the user to see last log...
             */
            Thread.Sleep(200);
            notifyProgress= new ProgressNotifier(showProgress);
        }

        /// <summary>
        /// Update a given tree node (and its tag). Just update the status
        /// bar and call the list view method (which paints a picture of
        /// the tag and its picture to be viewed in the list view control).
        /// </summary>
        /// <param name="node"></param>
        public void updateTreeNode(TreeNode node)
        {
            /*
             * Just to mark the time the list view gets updated.
             */
            statusBar.Text= "Updating '" + ((DisplayHelper)node.Tag).item.name + "'";

            /*
             * Finally reflect the updates in the list view.
             */
            updatePresenter.updateView(node);
        }

        /// <summary>
        /// Caled by the update thread to close the forms and put the viewer
        /// client application out of business.
        /// </summary>
        public void shutdown()
        {
            base.Close();
        }


        #region Private auxiliary methods

        /// <summary>
        /// Inform the activity to the main form.
        /// </summary>
        /// <param name="activity">Useless</param>
        private void showProgress(string activity)
        {
            statusBar.Text= activity + " ...";
        }

        /// <summary>
        /// Initialize the image list object containing the icons
        /// (actually it is a set of images) used in this form.
        /// 
        /// The icons are loaded from a resource file, located into the device/
        /// viewer directory, but the file extension (.resx) is not added in
        /// the image list initializer.
        /// </summary>
        private void setupImageList()
        {
            imageList= new ImageList();
            ResourceManager resources= new ResourceManager("RegViewerImages", Assembly.GetExecutingAssembly());
            foreach( string name in icons )
                imageList.Images.Add((Icon)resources.GetObject(name));
        }

        /// <summary>
        /// Setup the main tree view. All TreeNode instances added to the tree view
        /// using InsertPresenter instances, will receive the same node properties.
        /// </summary>
        private void setupTreeView()
        {
            treeView.Scrollable= true;
            treeView.HotTracking= false;
            treeView.HideSelection= false;
            treeView.Indent= 35;
            treeView.ItemHeight= 20;
            treeView.ShowLines= true;
            treeView.ShowPlusMinus= true;
            treeView.ShowRootLines= true;
            treeView.ImageList= imageList;
            treeView.ImageIndex= Array.IndexOf(icons, "object");

            setupContextMenu();
        }

        /// <summary>
        /// Setup the list view with a lots of default properties (column layout
        /// headers, grid lines, etc).
        /// </summary>
        private void setupListView()
        {
            listView.View= View.Details;
            listView.LabelEdit= false;
            listView.AllowColumnReorder= false;
            listView.HeaderStyle= ColumnHeaderStyle.Nonclickable;
            listView.CheckBoxes= false;
            listView.FullRowSelect= true;
            listView.GridLines= true;
            listView.Sorting= SortOrder.None;
            listView.Dock= DockStyle.Fill;
            listView.Location= new System.Drawing.Point(0, 0);
        }

        /// <summary>
        /// Setup the tool bar belt. Just declare the buttons and assign
        /// icons to them.
        /// </summary>
        private void setupToolBar()
        {
            ToolBarButton refresh= new ToolBarButton("Refresh");
            refresh.ToolTipText= "Refresh display - this will take some time if Ice nodes are offline";
            refresh.ImageIndex= Array.IndexOf(icons, "refresh");
            ToolBarButton ping= new ToolBarButton("Ping Registry...");
            ping.ToolTipText= "Exactly measure time to ping the Ice Registry";
            ping.ImageIndex= Array.IndexOf(icons, "bell");
            ToolBarButton pingNode= new ToolBarButton("Ping Node");
            pingNode.ToolTipText= "Inform Registry to ping the selected Ice node";
            pingNode.ImageIndex= Array.IndexOf(icons, "ping");
            ToolBarButton shutdownNode= new ToolBarButton("Shutdown Node");
            shutdownNode.ToolTipText= "Inform Registry to shutdown the selected Ice node";
            shutdownNode.ImageIndex= Array.IndexOf(icons, "shutdown");
            ToolBarButton start= new ToolBarButton("Start Server");
            start.ToolTipText= "Inform Registry to start the selected Ice server";
            start.ImageIndex= Array.IndexOf(icons, "start");
            ToolBarButton stop= new ToolBarButton("Stop Server");
            stop.ToolTipText= "Inform Registry to stop the selected Ice server";
            stop.ImageIndex= Array.IndexOf(icons, "stop");
            ToolBarButton message= new ToolBarButton("Server Msg...");
            message.ToolTipText= "Inform Registry to send a message to the selected Ice server";
            message.ImageIndex= Array.IndexOf(icons, "send");

            toolBar.ImageList= imageList;
            toolBar.Buttons.Add(refresh);
            toolBar.Buttons.Add(ping);
            toolBar.Buttons.Add(pingNode);
            toolBar.Buttons.Add(shutdownNode);
            toolBar.Buttons.Add(start);
            toolBar.Buttons.Add(stop);
            toolBar.Buttons.Add(message);
            toolBar.ButtonClick+= new ToolBarButtonClickEventHandler(toolBarButtonClick);
        }

        /// <summary>
        /// Initialize the quick tree view context menu. For now it provides 
        /// only some quick actions such as ping, start and stop. Actions are
        /// directed to the selected tag - also see treeViewMouseDown event.
        /// </summary>
        private void setupContextMenu()
        {
            treeViewContextMenu= new ContextMenu();
            treeView.ContextMenu= treeViewContextMenu;

            nodePing= new MenuItem();
            nodePing.Text= "&Ping Node";
            treeViewContextMenu.MenuItems.Add(nodePing);
            nodePing.Click+= new EventHandler(this.nodeAction);

            nodeShutdown= new MenuItem();
            nodeShutdown.Text= "&Shutdown Node";
            treeViewContextMenu.MenuItems.Add(nodeShutdown);
            /*
             * Warning: nodeAction is the correct event handler
             */
            nodeShutdown.Click+= new EventHandler(this.nodeAction);

            serverStart= new MenuItem();
            serverStart.Text= "St&art Server";
            treeViewContextMenu.MenuItems.Add(serverStart);
            serverStart.Click+= new EventHandler(this.serverAction);

            serverStop= new MenuItem();
            serverStop.Text= "St&op Server";
            treeViewContextMenu.MenuItems.Add(serverStop);
            serverStop.Click+= new EventHandler(this.serverAction);

            serverMessage= new MenuItem();
            serverMessage.Text= "Send &message to Server...";
            treeViewContextMenu.MenuItems.Add(serverMessage);
            serverMessage.Click+= new EventHandler(this.serverAction);

            treeView.MouseDown+= new MouseEventHandler(this.treeViewMouseDown);
            treeView.MouseUp+= new MouseEventHandler(this.treeViewMouseUp);
        }

        #endregion

        #region Component event handler methods

        /// <summary>
        /// Handles the tool bar button clicked event, to perform the
        /// action associated to each button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolBarButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            int index= toolBar.Buttons.IndexOf(e.Button);
            
            /*
             * So ugly!
             */
            switch( index )
            {
                case 0:  // Refresh
                
                    Cursor.Current= Cursors.WaitCursor;

                    /*
                     * Remotely interrupts the first loop of polls.
                     */
                    updater.stop();

                    /*
                     * Shows to the used that the display may change after the refresh
                     * is done.
                     */
                    notifyProgress("Filling the TreeView control");
                    treeView.Nodes.Clear();
                    insertPresenter.fillTree(admin, notifyProgress);

                    updater.start(treeView.Nodes[0]);

                    Cursor.Current= Cursors.Default;
                    break;

                case 1: // Ping Registry
                
                    DialogResult res= pingForm.ShowDialog();

                    /*
                     * Abort closes the viewer.
                     */
                    if ( res == DialogResult.Abort )
                        base.Close();
                    break;

                case 2:  // Ping Node

                    selectedNode= treeView.SelectedNode;
                    nodeAction(nodePing, e);
                    break;

                case 3:  // Shutdown Node

                    selectedNode= treeView.SelectedNode;
                    nodeAction(nodeShutdown, e);
                    break;

                case 4:  // Start Server

                    selectedNode= treeView.SelectedNode;
                    serverAction(serverStart, e);
                    break;

                case 5:  // Stop Server

                    selectedNode= treeView.SelectedNode;
                    serverAction(serverStop, e);
                    break;

                case 6:  // Send Message to Server

                    selectedNode= treeView.SelectedNode;
                    serverAction(serverMessage, e);
                    break;
            }
        }
        
        /// <summary>
        /// The tree view event handler method. Fills the list view with
        /// the current selected tree node, using the update presenter
        /// instance.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">A reference to the clicked tree node.</param>
        private void TreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            ((DisplayHelper)e.Node.Tag).display(listView);
        }

        /// <summary>
        /// Handles the mouse down event inside the tree view. If a node is
        /// clicked (or right clicked), a reference to it is kept to be used
        /// by context menu action handlers. Mouse events have no knowledge
        /// of the selection mode.
        /// In this point is where context menu action enable/disable flags
        /// are set up.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Mouse event informs clicked position.</param>
        private void treeViewMouseDown(object sender, MouseEventArgs e)
        {
            if ( e.Button==MouseButtons.Right )
            {
                /*
                 * Right clicking over the tree doesn't select the node, only
                 * marks it as the source of a context menu action.
                 */
                TreeNode node= treeView.GetNodeAt(e.X, e.Y);
                selectedNode= node==null ? treeView.SelectedNode : node;

                if ( selectedNode!=null )
                {
                    treeView.SelectedNode= selectedNode;

                    bool isNode= selectedNode.Tag is NodeDisplayHelper;
                    bool isServer= selectedNode.Tag is ServerDisplayHelper;

                    nodePing.Enabled= isNode;
                    nodeShutdown.Enabled= isNode;

                    serverStart.Enabled= isServer;
                    serverStop.Enabled= isServer;
                    serverMessage.Enabled= isServer;
                }
            }
        }

        /// <summary>
        /// Unused at this time.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Mouse events.</param>
        private void treeViewMouseUp(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Exits the client main methods - which exits the viewer application.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        private void menuItemExitClick(object sender, System.EventArgs e)
        {
            base.Close();
        }

        /// <summary>
        /// The main context menu hook. This method is also used by tool bar
        /// buttons, since the preconditions and intended actions are the same.
        /// </summary>
        /// <param name="sender">Contains the initiator of the action.</param>
        /// <param name="e">Ignored.</param>
        private void nodeAction(object sender, System.EventArgs e)
        {
            statusBar.Text= "";

            /*
             * In case it was a context menu action, the tree node had been
             * selected, but the tool bar has no knowledge of the mouse down
             * position - thus the tool bar action won't select the tree node.
             */
            if ( selectedNode!=null && selectedNode.Tag is NodeDisplayHelper )
            {
                Cursor.Current= Cursors.WaitCursor;

                /*
                 * Get the details from the clicked node
                 */
                NodeDisplayHelper helper= (NodeDisplayHelper)selectedNode.Tag;
                IceRegistryItem item= helper.item;

                /*
                 * This is terribly ugly, however it does work, since the
                 * context menu items contain structural information of
                 * the tree menu they are contained into.
                 *
                 * This is _imposssible_ with Java/AWT, because there is no
                 * method to identify the control (object) being elicited
                 * at one object (the tool bar button being clicked), having
                 * no reference to previous object (the tree node being
                 * right clicked).
                 * 
                 * Comparisom to the tree menu item actions reveal
                 * which action was picked from context menu.
                 */
                if ( sender==nodePing )
                {
                    /*
                     * Ping the selected Ice node, shows the used how long it took.
                     */
                    StopWatch sw= new StopWatch();

                    bool answer;

                    lock ( admin )
                    {
                        sw.start();
                        answer= admin.pingNode(item.name);
                        sw.stop();
                    }

                    ItemState state= item.updateState();
                    double elapsed= sw.elapsed();
                    bool isMillis= elapsed < 1.0;
                    elapsed= isMillis ? elapsed * 1.0E3 : elapsed;
                    string elapstr= elapsed.ToString("F3") + (isMillis ? " ms" : " s");

                    statusBar.Text= "IcePack-Node '" +
                                    item.name +
                                    "': is " +
                                    (state==ItemState.Running ? "UP" : "DOWN") +
                                    " - elapsed time: " + elapstr;
                }
                else if ( sender==nodeShutdown )
                {
                    /*
                     * Shutdown the selected Ice node
                     */
                    item.shutdown();
                    statusBar.Text= "IcePack-Node '" + item.name + "': DOWN";
                }

                /*
                 * UI fix: update update the list view with tree node details
                 */
                updatePresenter.updateView(selectedNode);

                Cursor.Current= Cursors.Default;
            }
            else
            {
                MessageBox.Show("No tree node selected or selected node is not an IcePack-Node.\r\n",
                                "Invalid selection");
            }

        }

        /// <summary>
        /// The main context menu hook. This method is also used by tool bar
        /// buttons, since the preconditions and intended actions are the same.
        /// </summary>
        /// <param name="sender">Contains the initiator of the action.</param>
        /// <param name="e">Ignored.</param>
        private void serverAction(object sender, System.EventArgs e)
        {
            statusBar.Text= "";

            /*
             * In case it was a context menu action, the tree node had been
             * selected, but the tool bar has no knowledge of the mouse down
             * position - thus the tool bar action won't select the tree node.
             */
            if ( selectedNode!=null && selectedNode.Tag is ServerDisplayHelper )
            {
                Cursor.Current= Cursors.WaitCursor;

                /*
                 * Get the details from the clicked node
                 */
                ServerDisplayHelper helper= (ServerDisplayHelper)selectedNode.Tag;
                IceRegistryItem item= helper.item;

                bool ok= false;
                string action= null;

                if ( sender==serverStart )
                {
                    /*
                     * Start the selected Ice server
                     */
                    ok= item.start();
                    action= ok ? "started" : "start failed";
                }
                else if ( sender==serverStop )
                {
                    /*
                     * Stop the selected Ice server
                     */
                    ok= item.stop();
                    action= ok ? "stopped" : "state unknown";
                }
                else if ( sender==serverMessage )
                {
                    /*
                     * Send message to the selected Ice server
                     */
                    DialogResult result= messageDialog.ShowDialog();

                    /*
                     * Cancel means do absolutely nothing
                     */
                    if ( result==DialogResult.Cancel )
                        return;

                    if ( result==DialogResult.Yes )
                    {
                        int where= messageDialog.radioButtonStdout.Checked ?
                                                AdminStreamType.STDOUT :
                                                AdminStreamType.STDERR;

                        ok= item.sendMessage(messageDialog.messageText.Text, where);
                        action= ok ? "message delivered" : "message delivery failed";
                    }
                }
                else
                    action= "Unknown operation";

                /*
                 * UI fix: update update the list view with tree node details
                 */
                updatePresenter.updateView(selectedNode);

                statusBar.Text="IcePack-Server '" + item.name + "': " + action;

                Cursor.Current= Cursors.Default;
            }
            else
            {
                MessageBox.Show("No tree node selected or selected node is not an IcePack-Server.\r\n",
                                "Invalid selection");
            }
        }

        /// <summary>
        /// This is necessary because the updater thread may be pooling the
        /// Ice Registry.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainFormClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Cursor.Current= Cursors.WaitCursor;

            /*
             * Remotely interrupts the first loop of polls.
             */
            updater.stop();

            /*
             * All other forms need explicit destruction
             */
            pingForm.Dispose();
            messageDialog.Dispose();

            Cursor.Current= Cursors.Default;
        }


        #endregion
    }
}
