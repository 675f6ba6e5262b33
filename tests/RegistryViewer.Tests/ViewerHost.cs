using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace RegistryViewer.Tests
{
    /// <summary>
    /// The viewer started by Program.Main on a thread of its own, against a registry stand-in of
    /// its own. Tests reach the form's controls and handlers on the form's thread.
    /// </summary>
    public sealed class ViewerHost : IDisposable
    {
        public readonly RegistryHost registry = new RegistryHost();
        public readonly ManualResetEvent closed = new ManualResetEvent(false);
        public int exitCode = -1;
        internal MainForm form;

        public ViewerHost()
        {
            start("IcePack/Admin:" + registry.endpoints, code =>
            {
                exitCode = code;
                closed.Set();
            });
            form = (MainForm)waitForOpenForm("Ice-Registry Viewer", 30000);
            if(form == null)
            {
                throw new InvalidOperationException("the viewer did not show");
            }
        }

        /// <summary>
        /// Runs Program.Main with the given proxy string on an STA thread, and hands its exit code
        /// on when it returns.
        /// </summary>
        public static void start(string proxy, Action<int> exited)
        {
            Thread thread = new Thread(() =>
            {
                MethodInfo main = typeof(MainForm).Assembly.EntryPoint;
                exited((int)main.Invoke(null, new object[] { new string[] { proxy } }));
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// The visible form, of any thread, whose title is text, waited for up to the given time.
        /// </summary>
        public static Form waitForOpenForm(string text, int millis)
        {
            for(int waited = 0; waited < millis; waited += 100)
            {
                foreach(Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if(f.Text == text && f.Visible)
                    {
                        return f;
                    }
                }
                Thread.Sleep(100);
            }
            return null;
        }

        public T ui<T>(Func<T> f)
        {
            return (T)form.Invoke(f);
        }

        public void ui(Action a)
        {
            form.Invoke(a);
        }

        internal T field<T>(string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public string status
        {
            get { return ui(() => field<StatusBar>("statusBar").Text); }
        }

        /// <summary>
        /// The tree entry at a path of entry texts below the registry, such as "Ice Servers/Hello".
        /// </summary>
        public TreeNode entry(string path)
        {
            return ui(() =>
            {
                TreeNode node = field<TreeView>("treeView").Nodes[0];
                foreach(string text in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    TreeNode next = null;
                    foreach(TreeNode child in node.Nodes)
                    {
                        if(child.Text == text)
                        {
                            next = child;
                        }
                    }
                    node = next;
                    if(node == null)
                    {
                        return null;
                    }
                }
                return node;
            });
        }

        /// <summary>
        /// Selects an entry as a click does, which fills the list.
        /// </summary>
        public void select(string path)
        {
            TreeNode node = entry(path);
            ui(() => field<TreeView>("treeView").SelectedNode = node);
        }

        /// <summary>
        /// Clicks tool bar button index with the entry at path selected. A button that opens a
        /// dialog returns at once, the dialog still open.
        /// </summary>
        public void click(int index, string path)
        {
            select(path);
            Action a = () =>
            {
                ToolBar toolBar = field<ToolBar>("toolBar");
                typeof(MainForm).GetMethod("toolBarButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[index]) });
            };
            form.BeginInvoke(a);
            ui(() => 0);
        }

        /// <summary>
        /// All the text shown by the labels and text boxes of a form.
        /// </summary>
        public string text(Form f)
        {
            return ui(() => text((Control)f));
        }

        private static string text(Control c)
        {
            string s = c is Label || c is TextBox ? c.Text + "\n" : "";
            foreach(Control child in c.Controls)
            {
                s += text(child);
            }
            return s;
        }

        public void Dispose()
        {
            if(!closed.WaitOne(0))
            {
                ui(() => form.Close());
                closed.WaitOne(30000);
            }
            registry.Dispose();
        }
    }
}
