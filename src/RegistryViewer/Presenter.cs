/*
 * Builds and refreshes the tree of the registry, its nodes, servers and adapters, with the
 * presenter handed to each item through accept and the visit overload for each item type doing the
 * tree work. InsertPresenter.fillTree adds the registry entry first, then creates each group entry
 * the first time one of its items arrives, and also copies every server that names a node under
 * that node's entry. UpdatePresenter later visits a chosen entry's item to pick its icons again
 * and can add missing server copies. Both read static fields for the tree, root and groups, so
 * fillTree must run before any update.
 */
using System;
using System.Windows.Forms;


namespace RegistryViewer
{
    /// <summary>
    /// Defines the presenter of the Insert-Update presentation pattern.
    /// The insert and update perations are defined in derived classes.
    /// </summary>
    abstract class Presenter
    {
        /// <summary>
        /// The empty defaults let a subclass handle only the item types it overrides, and the
        /// others are ignored.
        /// </summary>
        virtual public void visit(IceRegistry item) {}
        virtual public void visit(IceNode item) {}
        virtual public void visit(IceServer item) {}
        virtual public void visit(IceAdapter item) {}

        /// <summary>
        /// Sets the node icon.
        /// </summary>
        /// <param name="node">The node.</param>
        protected void setNodeIcon(TreeNode node)
        {
            // The icon is picked by name from MainForm.icons, and Array.IndexOf yields -1 when
            // that name is absent.
            int index = 0;
            // Every tree entry's Tag must hold a DisplayHelper, and a null Tag fails at
            // helper.item.
            DisplayHelper helper = (DisplayHelper) node.Tag;
            // Group entries are built with a null item, so their text picks the icon, and any text
            // other than the three group labels gets the generic object icon.
            if(helper.item == null)
            {
                switch(node.Text)
                {
                    case nodesLabel:
                    {
                        index = Array.IndexOf(MainForm.icons, "nodecomp");
                        break;
                    }
                    case serversLabel:
                    {
                        index = Array.IndexOf(MainForm.icons, "servercomp");
                        break;
                    }
                    case adaptersLabel:
                    {
                        index = Array.IndexOf(MainForm.icons, "adaptercomp");
                        break;
                    }
                    default:
                    {
                        index = Array.IndexOf(MainForm.icons, "object");
                        break;
                    }
                }
            }
            else if(helper.item is IceRegistry)
            {
                // Registry and adapter entries keep a fixed icon whatever their state.
                index = Array.IndexOf(MainForm.icons, "registry");
            }
            else if(helper.item is IceAdapter)
            {
                index = Array.IndexOf(MainForm.icons, "adapter");
            }
            else
            {
                // Nodes, servers and any other item type show their current state. For example, a
                // server whose getState returns Down gets the traficred icon.
                switch(helper.item.getState())
                {
                    case ItemState.Running:
                    {
                        index = Array.IndexOf(MainForm.icons, "traficgreen");
                        break;
                    }
                    case ItemState.Down:
                    {
                        index = Array.IndexOf(MainForm.icons, "traficred");
                        break;
                    }
                    case ItemState.Unknown:
                    {
                        index = Array.IndexOf(MainForm.icons, "question");
                        break;
                    }
                    case ItemState.Error:
                    {
                        index = Array.IndexOf(MainForm.icons, "error");
                        break;
                    }
                    default:
                    {
                        index = Array.IndexOf(MainForm.icons, "object");
                        break;                    
                    }
                }
            }
            // Both indexes are set so the icon stays the same when the entry is selected.
            node.ImageIndex = index;
            node.SelectedImageIndex = index;
        }

        /// <summary>
        /// Searches a node for within TreeView.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="key">The key.</param>
        protected TreeNode search(TreeNode node, string key)
        {
            // This is a depth-first, pre-order search for the first entry whose Text equals key by
            // an ordinal, case-sensitive compare. It returns null when nothing in the subtree
            // matches, and node itself must be non-null.
            TreeNode foundNode = null;
            if(node.Text == key)
            {
                foundNode = node;
            }
            else
            {
                foreach(TreeNode child in node.Nodes)
                {
                    // Each child's whole subtree is searched before the next child is tried. For
                    // example, starting from root, the whole nodes group is walked before the
                    // servers group is reached when the nodes group was added first.
                    foundNode = search(child, key);
                    if(foundNode != null)
                    {
                        break;
                    }
                }
            }
            return foundNode;
        }

        /// <summary>
        /// Traverses a subset of the tree selecting nodes depending if
        /// perform method is overridden or not.
        /// </summary>
        /// <param name="node">The node.</param>
        protected void traverse(TreeNode node)
        {
            if(node != null)
            {
                perform(node);
                // Children come first, then the next sibling, so a walk started on an entry also
                // covers every later sibling and their subtrees. For example, traverse on the
                // second of three groups visits the second and third.
                traverse(node.FirstNode);
                traverse(node.NextNode);
            }
        }

        virtual protected void perform(TreeNode node)
        {
        }

        /// <summary>
        /// The group labels are both the displayed text and the keys that search and setNodeIcon
        /// match on, and registryLabel becomes the registry item's name.
        /// </summary>
        protected const string registryLabel = "IcePack Registry";
        protected const string nodesLabel = "Ice Nodes";
        protected const string serversLabel = "Ice Servers";
        protected const string adaptersLabel = "Ice Adapters";

        /// <summary>
        /// These are static, so every presenter instance shares them. The InsertPresenter
        /// constructor sets treeView and fillTree sets the entries, which UpdatePresenter then
        /// reads, and a second fill replaces them.
        /// </summary>
        protected static TreeView treeView = null;
        protected static TreeNode root = null;
        /// <summary>
        /// The group entries are kept so lookups by node or server name can start below the root.
        /// The adapters group has no such field.
        /// </summary>
        protected static TreeNode nodeComposite = null;
        protected static TreeNode serverComposite = null;
    }

    /// <summary>
    /// Defines the real presenter of the Insert-Update pattern.
    /// Class used when you need to insert an item in the TreeView.
    /// Data is inserted in a TreeNode that contains nested child 
    /// nodes grouped under their parent.
    /// </summary>
    class InsertPresenter : Presenter
    {
        public InsertPresenter(TreeView tv)
        {
            // This writes the shared static, so it also changes the tree that any existing
            // UpdatePresenter works on.
            treeView = tv;
        }

        /// <summary>
        /// Fills the tree with objects.
        /// </summary>
        /// <param name="admin">The admin interface.</param>
        /// <param name="notifyProgress">The progress bar.</param>
        public void fillTree(IcePack.AdminPrx admin, 
                             MainForm.ProgressNotifier notifyProgress)
        {
            // Repainting is held off until EndUpdate, so all the additions are drawn once.
            treeView.BeginUpdate();

            // Insert registry.
            notifyProgress("Fetching Ice Registry info");
            // The registry goes first because every later visit hangs its entries under root.
            IceRegistry registry = new IceRegistry(registryLabel, admin);
            registry.accept(this);

            // Insert nodes.
            notifyProgress("Fetching Ice Node info");
            // Nodes must be added before servers because visit(IceServer) looks up a server's node
            // entry under nodeComposite. The name lists are read from static fields of
            // IceRegistry.
            foreach(string node in IceRegistry.nodes)
            {
                IceNode iceNode = new IceNode(node);
                iceNode.accept(this);
            }

            // Insert servers.
            notifyProgress("Fetching Ice Server info");
            foreach(string server in IceRegistry.servers)
            {
                IceServer iceServer = new IceServer(server);
                iceServer.accept(this);
            }

            // Insert adapters.
            notifyProgress("Fetching Ice Adapter info");
            foreach(string adapter in IceRegistry.adapters)
            {
                IceAdapter iceAdapter = new IceAdapter(adapter);
                iceAdapter.accept(this);
            }
            treeView.ExpandAll();
            treeView.EndUpdate();
            treeView.SelectedNode = root;
            treeView.Focus();
        }

        public override void visit(IceRegistry item)
        {
            TreeNode node = new TreeNode(item.name);
            node.Tag = new RegistryDisplayHelper(node, item);
            setNodeIcon(node);
            treeView.Nodes.Add(node);
            // Each call adds another top-level entry and makes it the new root.
            root = node;
        }

        public override void visit(IceNode item)
        {
            // The group entry is created only for the first node, so an empty node list leaves no
            // nodes group.
            TreeNode composite = search(root, nodesLabel);
            if(composite == null)
            {
                composite = new TreeNode(nodesLabel); 
                composite.Tag = new NodesCompositeDisplayHelper(composite, null);
                setNodeIcon(composite);
                root.Nodes.Add(composite);
                nodeComposite = composite;
            }
            TreeNode child = new TreeNode(item.name);
            child.Tag = new NodeDisplayHelper(child, item);
            setNodeIcon(child);
            composite.Nodes.Add(child);
        }

        public override void visit(IceServer item)
        {
            TreeNode composite = search(root, serversLabel);
            if(composite == null)
            {
                composite = new TreeNode(serversLabel);
                composite.Tag = new ServersCompositeDisplayHelper(composite, null);
                setNodeIcon(composite);
                root.Nodes.Add(composite);
                serverComposite = composite;
            }
            TreeNode child = new TreeNode(item.name);
            child.Tag = new ServerDisplayHelper(child, item);
            setNodeIcon(child);
            composite.Nodes.Add(child);
            
            // Server is assigned to a node so add it also to the corresponding node.
            if(item.descriptor != null && item.node != "")
            {
                // When no node entry has that name, the server appears only in the servers group.
                TreeNode node = search(nodeComposite, item.node);
                if(node != null)
                {
                    TreeNode server = new TreeNode(item.name);
                    // The copy shares the same helper object as the servers-group entry, so both
                    // entries stand for one item and its state.
                    server.Tag = child.Tag;
                    setNodeIcon(server);
                    node.Nodes.Add(server);
                }            
            }
        }

        public override void visit(IceAdapter item)
        {
            // The adapters group is found by search like the other groups, but it is not kept in a
            // static field.
            TreeNode composite = search(root, adaptersLabel);
            if(composite == null)
            {
                composite = new TreeNode(adaptersLabel);
                composite.Tag = new AdaptersCompositeDisplayHelper(composite, null);
                setNodeIcon(composite);
                root.Nodes.Add(composite);
            }
            TreeNode child = new TreeNode(item.name);
            child.Tag = new AdapterDisplayHelper(child, item);
            setNodeIcon(child);
            composite.Nodes.Add(child);
        }
    }

    /// <summary>
    /// Defines the real presenter of the Insert-Update pattern.
    /// Class used when you need to update an item in the TreeView.
    /// </summary>
    class UpdatePresenter : Presenter
    {
        private ListView listView;

        public UpdatePresenter(ListView lv)
        {
            listView = lv;
        }

        /// <summary>
        /// Updates a node and its corresponding node in the node composite.
        /// </summary>
        /// <param name="node">The node to be updated.</param>
        public void updateView(TreeNode node)
        {
            // Only entries whose helper holds an item can be refreshed here, and group entries are
            // built with a null item.
            DisplayHelper helper = (DisplayHelper) node.Tag;
            // Registry and adapter items reach the base class's empty visit overloads, so for them
            // only the list view, expansion and selection change.
            helper.item.accept(this);
            helper.display(listView);
            treeView.ExpandAll();
            treeView.SelectedNode = node;
            treeView.Focus();
        }

#region Implements Presenter

        public override void visit(IceNode item)
        {
            // The entry is found by the item's name under the nodes group, so the refresh acts on
            // the nodes-group entry whichever entry was selected.
            TreeNode nodeInComposite = search(nodeComposite, item.name);
            // GetNodeCount(true) counts all descendants, and the only children here are server
            // copies, which the cast below relies on. Servers under a running node are not
            // refreshed by this method.
            if(item.state != ItemState.Running &&
               nodeInComposite.GetNodeCount(true) > 0)
            {
                // Since the node is not running, compute the state of all
                // servers assigned to it.
                for(int i = nodeInComposite.Nodes.Count - 1; i >= 0 ; --i)
                {
                    // Walking from the last index down keeps the indexes of the original children
                    // valid even if an entry is appended during the loop.
                    TreeNode childNode = nodeInComposite.Nodes[i];
                    IceServer childItem = (IceServer)
                                          ((ServerDisplayHelper) childNode.Tag).item;
                    // Each server's state is read again, and then visit(IceServer) redraws its
                    // icon both in the servers group and under its node.
                    childItem.updateState();
                    visit(childItem);
                }
            }
            // The node's own icon is set last, from getState on its item.
            setNodeIcon(nodeInComposite);
        }

        public override void visit(IceServer item)
        {
            TreeNode server = search(serverComposite, item.name);
            setNodeIcon(server);
            
            // Server can be assigned to a node so update it also in the corresponding node.
            if(item.descriptor != null && item.node != "")
            {
                TreeNode node = search(nodeComposite, item.node);
                if(node != null)
                {
                    // Only this node's subtree is searched, and if no copy of the server is there
                    // yet, one is added that shares the servers-group entry's helper.
                    TreeNode childNode = search(node, item.name);
                    if(childNode == null)
                    {
                        childNode = new TreeNode(item.name);
                        childNode.Tag = server.Tag;
                        node.Nodes.Add(childNode);
                    }
                    // This runs whether the copy was found or just created.
                    setNodeIcon(childNode);
                }
            }
        }
#endregion
    }
}
