/*
 * Fills a WinForms ListView with details of the registry item attached to a tree node. display()
 * rebuilds the column headers only when the helper's runtime class differs from the one shown
 * last, which is held in the static currentView, and then clears the rows and lets the subclass
 * add them. Composite helpers list one row per child tree node by casting each child's Tag to the
 * matching leaf helper and calling its getRowItem. Leaf helpers derive from their composite, so
 * they share its columns and add only their own row.
 */
using System.Windows;
using System.Windows.Forms;

namespace RegistryViewer
{
    abstract class DisplayHelper
    {

        /// <summary>
        /// Shared by every helper. Only its runtime type is compared, so moving between two items
        /// shown by the same class keeps the columns and reloads only the rows.
        /// </summary>
        public static DisplayHelper currentView = null;
        /// <summary>
        /// Tree node this helper describes; composite helpers walk its child Nodes to build their
        /// rows.
        /// </summary>
        public TreeNode node = null;
        /// <summary>
        /// Item cast to its concrete type by each getRowItem; a different type makes that cast
        /// throw InvalidCastException.
        /// </summary>
        public IceRegistryItem item = null;
        public DisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
        {
            node = treeNode;
            item = nodeItem;
        }

        public void display(ListView listView)
        {
            // For example, a NodeDisplayHelper shown after another NodeDisplayHelper skips the
            // header rebuild, while one shown after a ServerDisplayHelper, or after a
            // NodesCompositeDisplayHelper, rebuilds the columns.
            if (currentView == null || GetType() != currentView.GetType())
            {
                currentView = this;
                listView.Columns.Clear();
                // Column 0 is always Name, so the columns a subclass adds start at index 1. The -1
                // width is replaced at once by a fixed 150 pixels.
                listView.Columns.Add("Name", -1, HorizontalAlignment.Left);
                listView.Columns[0].Width = 150;
                // additional column headers
                addColumnHeaders(listView);
            }
            // Rows are cleared on every call, even when the columns are kept.
            listView.Items.Clear();
            this.setRowItems(listView);
        }

        /// <summary>
        /// The default adds nothing, which leaves only the Name column.
        /// </summary>
        protected virtual void addColumnHeaders(ListView listView)
        {
        }

        /// <summary>
        /// Each row must give its cells in the same order as the headers added by addColumnHeaders.
        /// </summary>
        protected abstract void setRowItems(ListView listView);
    }

    /// <summary>
    /// Shows the registry itself as a single row.
    /// </summary>
    class RegistryDisplayHelper : DisplayHelper
    {
        public RegistryDisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
            : base(treeNode, nodeItem)
        {
        }

        protected override void addColumnHeaders(ListView listView)
        {
            listView.Columns.Add("Host", -1, HorizontalAlignment.Left);
            listView.Columns.Add("IP Address", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Internal Port", -2, HorizontalAlignment.Left);
            listView.Columns.Add("Internal Endpoints", -1, HorizontalAlignment.Left);
            // Indexes 1 to 4 are the four columns added just above, after Name.
            listView.Columns[1].Width = 100;
            listView.Columns[2].Width = 100;
            listView.Columns[3].Width = 100;
            listView.Columns[4].Width = 250;
        }

        protected override void setRowItems(ListView listView)
        {
            listView.Items.Add(new ListViewItem(this.getRowItem()));
        }

        /// <summary>
        /// Cell order matches the headers: hostName goes under Host, host under IP Address, and
        /// internalEndpoints under Internal Endpoints.
        /// </summary>
        string[] getRowItem()
        {
            IceRegistry registryItem = (IceRegistry)item;
            string[] strItems =
				{
					registryItem.name,
					registryItem.hostName,
					registryItem.host,
					registryItem.port,
					registryItem.internalEndpoints
				};
            return (strItems);
        }
    }

    /// <summary>
    /// Lists every child node of the tree node, one row each, using the node columns.
    /// </summary>
    class NodesCompositeDisplayHelper : DisplayHelper
    {
        public NodesCompositeDisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
            : base(treeNode, nodeItem)
        {
        }

        protected override void addColumnHeaders(ListView listView)
        {
            listView.Columns.Add("Host", -1, HorizontalAlignment.Left);
            listView.Columns.Add("IP Address", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Port", -2, HorizontalAlignment.Left);
            listView.Columns.Add("Current state", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Endpoints", -1, HorizontalAlignment.Left);
            listView.Columns[1].Width = 100;
            listView.Columns[2].Width = 100;
            listView.Columns[3].Width = 100;
            listView.Columns[4].Width = 100;
            listView.Columns[5].Width = 300;
        }

        protected override void setRowItems(ListView listView)
        {
            // Each child's Tag must hold a NodeDisplayHelper, or the cast throws. A tree node with
            // no children leaves the list empty.
            foreach (TreeNode nextNode in node.Nodes)
                listView.Items.Add(new ListViewItem(((NodeDisplayHelper)nextNode.Tag).getRowItem()));
        }
    }

    /// <summary>
    /// Inherits the composite's columns, so a single node row lines up with the rows of the node
    /// list.
    /// </summary>
    class NodeDisplayHelper : NodesCompositeDisplayHelper
    {

        public NodeDisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
            : base(treeNode, nodeItem)
        {
        }

        protected override void setRowItems(ListView listView)
        {
            listView.Items.Add(new ListViewItem(this.getRowItem()));
        }

        /// <summary>
        /// Public so that NodesCompositeDisplayHelper can build its rows from the child helpers.
        /// The state cell shows the enum member name.
        /// </summary>
        public string[] getRowItem()
        {
            IceNode node = (IceNode)item;
            string[] str =
				{
					node.name,
					node.hostName,
					node.host,
					node.port,
					node.state.ToString(),
					node.endpoints
				};
            return (str);
        }
    }

    /// <summary>
    /// Lists every child server as one row, under thirteen columns in all, counting Name.
    /// </summary>
    class ServersCompositeDisplayHelper : DisplayHelper
    {
        public ServersCompositeDisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
            : base(treeNode, nodeItem)
        {
        }

        protected override void addColumnHeaders(ListView listView)
        {
            listView.Columns.Add("Server Node", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Host", -1, HorizontalAlignment.Left);
            listView.Columns.Add("IP Address", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Current state", -1, HorizontalAlignment.Left);
            listView.Columns.Add("PID", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Activation mode", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Deploy descriptor", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Deploy targets", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Server path", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Server working directory", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Server arguments", -1, HorizontalAlignment.Left);
            listView.Columns.Add("Server environment", -1, HorizontalAlignment.Left);
            listView.Columns[1].Width = 100;
            listView.Columns[2].Width = 100;
            listView.Columns[3].Width = 100;
            listView.Columns[4].Width = 100;
            listView.Columns[5].Width = 80;
            listView.Columns[6].Width = 100;
            listView.Columns[7].Width = 100;
            listView.Columns[8].Width = 100;
            listView.Columns[9].Width = 100;
            listView.Columns[10].Width = 100;
            listView.Columns[11].Width = 100;
            listView.Columns[12].Width = 100;
        }

        protected override void setRowItems(ListView listView)
        {
            foreach (TreeNode nextNode in node.Nodes)
                listView.Items.Add(new ListViewItem(((ServerDisplayHelper)nextNode.Tag).getRowItem()));
        }
    }

    /// <summary>
    /// Shows one server under the same thirteen columns as the server list.
    /// </summary>
    class ServerDisplayHelper : ServersCompositeDisplayHelper
    {
        public ServerDisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
            : base(treeNode, nodeItem)
        {
        }

        protected override void setRowItems(ListView listView)
        {
            listView.Items.Add(new ListViewItem(this.getRowItem()));
        }

        /// <summary>
        /// Thirteen cells in header order. The descriptor, path and working-directory cells show
        /// "n.a." while server.descriptor is null, which holds until IceServer.refresh succeeds and
        /// again after a failed refresh.
        /// </summary>
        public string[] getRowItem()
        {
            IceServer server = (IceServer)item;
            string[] str =
				{
					server.name,
					server.node,
					server.hostName,
					server.host,
					server.state.ToString(),
					server.pid,
					server.activation,
					(server.descriptor != null) ? server.descriptor.descriptor : "n.a.",
					server.targets,
					(server.descriptor != null) ? server.descriptor.path : "n.a.",
					(server.descriptor != null) ? server.descriptor.pwd : "n.a.",
					server.args,
					server.envs
				};

            return (str);
        }
    }

    /// <summary>
    /// Lists adapters under only two columns, Name and Endpoints.
    /// </summary>
    class AdaptersCompositeDisplayHelper : DisplayHelper
    {
        public AdaptersCompositeDisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
            : base(treeNode, nodeItem)
        {
        }

        protected override void addColumnHeaders(ListView listView)
        {
            listView.Columns.Add("Endpoints", -1, HorizontalAlignment.Left);
            listView.Columns[1].Width = 300;
        }

        protected override void setRowItems(ListView listView)
        {
            // Each child's Tag must hold an AdapterDisplayHelper, or the cast throws.
            foreach (TreeNode nextNode in node.Nodes)
                listView.Items.Add(new ListViewItem(((AdapterDisplayHelper)nextNode.Tag).getRowItem()));
        }
    }

    class AdapterDisplayHelper : AdaptersCompositeDisplayHelper
    {
        public AdapterDisplayHelper(TreeNode treeNode, IceRegistryItem nodeItem)
            : base(treeNode, nodeItem)
        {
        }

        protected override void setRowItems(ListView listView)
        {
            listView.Items.Add(new ListViewItem(this.getRowItem()));
        }

        /// <summary>
        /// Two cells, name and endpoints, matching the Name and Endpoints columns.
        /// </summary>
        public string[] getRowItem()
        {
            IceAdapter adapter = (IceAdapter)item;
            string[] str =
				{
					adapter.name,
					adapter.endpoints
				};
            return (str);
        }
    }
}
