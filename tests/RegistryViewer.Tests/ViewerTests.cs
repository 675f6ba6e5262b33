/*
 * Drives the viewer window through ViewerHost, which runs Program.Main on its own STA thread
 * against its own registry for each fact. The tests read tree entries, list rows, icons and the
 * status bar through reflection on the form's thread, and press tool bar buttons by index. Changes
 * are made either through the window or directly on the registry's Admin proxy, and the assertions
 * check that the window or the registry reflects them. Parallel runs are switched off for the
 * assembly, because the facts redirect the process-wide console and look up forms by title in
 * Application.OpenForms, which other viewers would disturb.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using IcePack;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RegistryViewer.Tests
{
    /// <summary>
    /// The viewer's jobs, run from its window against the registry stand-in.
    /// </summary>
    public class ViewerTests : IDisposable
    {
        /// <summary>
        /// Positions of the tool bar buttons, which click hands to toolBarButtonClick as indexes
        /// into the tool bar's Buttons.
        /// </summary>
        private const int Refresh = 0, PingRegistry = 1, PingNode = 2, ShutdownNode = 3, StartServer = 4, StopServer = 5, SendMessage = 6;

        /// <summary>
        /// Built once per fact, so each fact waits for a new viewer window and registry. Dispose
        /// closes the window if it is still open and then destroys the registry.
        /// </summary>
        private readonly ViewerHost viewer = new ViewerHost();

        public void Dispose()
        {
            viewer.Dispose();
        }

        /// <summary>
        /// Finds the entry and reads its children's texts in two separate calls onto the form's
        /// thread, returning the texts in tree order.
        /// </summary>
        private string[] children(string path)
        {
            TreeNode node = viewer.entry(path);
            return viewer.ui(() => node.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        }

        /// <summary>
        /// Turns each list row into an array of its column texts, the item text first, all read on
        /// the form's thread.
        /// </summary>
        private string[][] rows()
        {
            return viewer.ui(() => viewer.field<ListView>("listView").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray());
        }

        /// <summary>
        /// Returns an entry's image index, which the tests compare with the position of an icon
        /// name in MainForm.icons.
        /// </summary>
        private int icon(string path)
        {
            TreeNode node = viewer.entry(path);
            return viewer.ui(() => node.ImageIndex);
        }

        [Fact]
        public void TheTreeFillsWithTheRegistryNodesServersAndAdapters()
        {
            // The tree has one root for the registry, with the three groups below it in this
            // order.
            Assert.Equal("IcePack Registry", viewer.ui(() => viewer.field<TreeView>("treeView").Nodes[0].Text));
            Assert.Equal(new[] { "Ice Nodes", "Ice Servers", "Ice Adapters" }, children(""));
            Assert.Equal(new[] { "alpha", "beta" }, children("Ice Nodes"));
            // Only Hello is running, so only Hello is known to its node yet.
            Assert.Equal(new[] { "Hello" }, children("Ice Nodes/alpha"));
            Assert.Equal(new[] { "Clock", "Hello", "Printer" }, children("Ice Servers"));
            Assert.Equal(new[] { "IcePack.Registry.Internal", "IcePack.Node-alpha", "IcePack.Node-beta",
                                 "Clock.Adapter", "Hello.Adapter", "Printer.Adapter" }, children("Ice Adapters"));
            // Active Hello and reachable beta show green, and inactive Clock shows red.
            Assert.Equal(Array.IndexOf(MainForm.icons, "traficgreen"), icon("Ice Servers/Hello"));
            Assert.Equal(Array.IndexOf(MainForm.icons, "traficred"), icon("Ice Servers/Clock"));
            Assert.Equal(Array.IndexOf(MainForm.icons, "traficgreen"), icon("Ice Nodes/beta"));
        }

        [Fact]
        public void SelectingAnEntryFillsTheListWithItsDetails()
        {
            // An empty path selects the root. The registry row holds name, host, address, port and
            // endpoints, and the port is the last word of the endpoints: 'tcp -h localhost -p
            // 12105' gives 12105.
            viewer.select("");
            string port = viewer.registry.endpoints.Split(' ').Last();
            Assert.Equal(new[] { "IcePack Registry", "localhost", "127.0.0.1", port, viewer.registry.endpoints }, rows().Single());

            viewer.select("Ice Nodes");
            // Row 1 is the second node, beta, showing its endpoint's port and Running.
            Assert.Equal(new[] { "beta", "localhost", "127.0.0.1", "12002", "Running", "tcp -h localhost -p 12002" }, rows()[1]);

            viewer.select("Ice Servers/Hello");
            string[] hello = rows().Single();
            Assert.Equal(new[] { "Hello", "alpha", "localhost", "127.0.0.1", "Running" }, hello.Take(5));
            // The pid column is compared with the registry's own answer, since the pid changes
            // from run to run.
            Assert.Equal(viewer.registry.admin.getServerPid("Hello").ToString(), hello[5]);
            // Targets and envs are shown in brackets with a trailing space, and args with a
            // trailing space, so the one-element lists read '[debug] ', '[LANG=C] ' and
            // '--Ice.Config=config.hello '.
            Assert.Equal(new[] { "Manual", "hello.xml", "[debug] ", "/opt/demo/bin/hello", "/opt/demo",
                                 "--Ice.Config=config.hello ", "[LANG=C] " }, hello.Skip(6));

            viewer.select("Ice Servers");
            Assert.Equal(3, rows().Length);

            viewer.select("Ice Adapters/Printer.Adapter");
            Assert.Equal(new[] { "Printer.Adapter", "tcp -h localhost -p 12012" }, rows().Single());
        }

        [Fact]
        public void RefreshReadsTheRegistryAgain()
        {
            // These changes go straight to the registry, so the tree shows them only after
            // Refresh.
            viewer.registry.admin.addServer("beta", "Echo", "/opt/echo", "", "echo.xml", new string[0]);
            viewer.registry.admin.startServer("Printer");
            viewer.click(Refresh, "");
            Assert.Equal(new[] { "Clock", "Echo", "Hello", "Printer" }, children("Ice Servers"));
            Assert.Equal(new[] { "Printer" }, children("Ice Nodes/beta"));
            // Refresh rebuilds the tree instead of adding a second root.
            Assert.Equal(1, viewer.ui(() => viewer.field<TreeView>("treeView").Nodes.Count));
        }

        [Fact]
        public void PingRegistryReportsTheTimeAndCountOfItsPings()
        {
            // click returns while the dialog is open, so the ping form is found by its title.
            viewer.click(PingRegistry, "");
            Form ping = ViewerHost.waitForOpenForm("Ping Ice-Registry", 10000);
            Assert.NotNull(ping);
            Func<string, Button> button = name => (Button)ping.Controls.Find(name, true)[0];
            viewer.ui(() => button("startButton").PerformClick());
            // The loop runs for about 300 ms between Start and Stop, long enough to count at least
            // one ping.
            Thread.Sleep(300);
            viewer.ui(() => button("stopButton").PerformClick());
            string text = viewer.text(ping);
            // Times are printed with three decimals, and the count must be at least 1.
            Assert.Matches(@"Elapsed time: \d+\.\d{3} seconds - Numer of pings to Ice-Registry: [1-9]\d*", text);
            Assert.Matches(@"Time per ping to Ice-Registry: \d+\.\d{3} ms", text);
            viewer.ui(() => button("cancelButton").PerformClick());
            // Cancel hides the ping form and leaves the viewer running.
            Assert.True(viewer.ui(() => !ping.Visible));
            Assert.False(viewer.closed.WaitOne(0));
        }

        [Fact]
        public void APingLoopFailureWhileStopWaitsClosesThePingFormAndTheViewer()
        {
            viewer.click(PingRegistry, "");
            Form ping = ViewerHost.waitForOpenForm("Ping Ice-Registry", 10000);
            Func<string, Button> button = name => (Button)ping.Controls.Find(name, true)[0];
            viewer.ui(() => button("startButton").PerformClick());
            // Destroying the server communicator while pings run makes the loop fail and show its
            // error box.
            viewer.registry.server.destroy();
            Form box = ViewerHost.waitForOpenForm("Error: Exception during Registry ping loop", 30000);
            Assert.NotNull(box);
            // Stop is clicked while the error is shown, as Windows lets it be, though Mono does not.
            ping.BeginInvoke((Action)(() => typeof(PingForm).GetMethod("stopButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ping, new object[] { null, EventArgs.Empty })));
            // Closing the box ends the whole viewer, not only the ping form.
            box.Invoke((Action)box.Close);
            Assert.True(viewer.closed.WaitOne(30000));
        }

        [Fact]
        public void PingNodeShowsTheNodeStateAndTheElapsedTime()
        {
            viewer.click(PingNode, "Ice Nodes/beta");
            // The elapsed time has three decimals and a unit of ms or s.
            Assert.Matches(@"^IcePack-Node 'beta': is UP - elapsed time: \d+\.\d{3} (ms|s)$", viewer.status);
            // Shutting beta down outside the window makes the next ping report DOWN.
            viewer.registry.admin.shutdownNode("beta");
            viewer.click(PingNode, "Ice Nodes/beta");
            Assert.StartsWith("IcePack-Node 'beta': is DOWN", viewer.status);
        }

        [Fact]
        public void ShutdownNodeTakesTheNodeAndItsServersDown()
        {
            // The status line confirms the shutdown, and the registry agrees that alpha no longer
            // answers.
            viewer.click(ShutdownNode, "Ice Nodes/alpha");
            Assert.Equal("IcePack-Node 'alpha': DOWN", viewer.status);
            Assert.False(viewer.registry.admin.pingNode("alpha"));
            Assert.Equal(Array.IndexOf(MainForm.icons, "traficred"), icon("Ice Nodes/alpha"));
            // Its servers can no longer be reached, so their state is unknown.
            Assert.Equal(Array.IndexOf(MainForm.icons, "question"), icon("Ice Servers/Hello"));
        }

        [Fact]
        public void StartAndStopServerChangeItsStateAndPlaceItUnderItsNode()
        {
            // The server stays selected after the start, so the list shows its single row with
            // Running in the fifth column.
            viewer.click(StartServer, "Ice Servers/Clock");
            Assert.Equal("IcePack-Server 'Clock': started", viewer.status);
            Assert.Equal(ServerState.Active, viewer.registry.admin.getServerState("Clock"));
            // A started server is placed under its node, after the servers already there.
            Assert.Equal(new[] { "Hello", "Clock" }, children("Ice Nodes/alpha"));
            Assert.Equal("Running", rows().Single()[4]);

            // Stop works on the server's entry under its node as well as on its entry under Ice
            // Servers.
            viewer.click(StopServer, "Ice Nodes/alpha/Clock");
            Assert.Equal("IcePack-Server 'Clock': stopped", viewer.status);
            Assert.Equal(ServerState.Inactive, viewer.registry.admin.getServerState("Clock"));
            Assert.Equal(Array.IndexOf(MainForm.icons, "traficred"), icon("Ice Servers/Clock"));
        }

        /// <summary>
        /// Sends text to Hello through the Server Message dialog and returns what reached the
        /// chosen stream. Only that stream is captured; the other stays the real console, and both
        /// are restored in finally.
        /// </summary>
        private string sendMessage(string text, bool stderr, bool send)
        {
            TextWriter stdout = Console.Out, error = Console.Error;
            StringWriter written = new StringWriter();
            try
            {
                Console.SetOut(stderr ? stdout : written);
                Console.SetError(stderr ? written : error);
                viewer.click(SendMessage, "Ice Servers/Hello");
                Form dialog = ViewerHost.waitForOpenForm("Server Message", 10000);
                viewer.ui(() =>
                {
                    dialog.Controls.Find("messageText", true)[0].Text = text;
                    ((RadioButton)dialog.Controls.Find(stderr ? "radioButtonStderr" : "radioButtonStdout", true)[0]).Checked = true;
                    ((Button)dialog.Controls.Find(send ? "buttonSend" : "buttonCancel", true)[0]).PerformClick();
                });
                // The dialog's button handler runs on the form's thread. Waiting until the dialog
                // is hidden, then for one more round trip, lets the send and its status update
                // finish before the captured text is read.
                while(viewer.ui(() => dialog.Visible))
                {
                    Thread.Sleep(50);
                }
                viewer.ui(() => 0);
            }
            finally
            {
                Console.SetOut(stdout);
                Console.SetError(error);
            }
            return written.ToString();
        }

        [Fact]
        public void SendMessageWritesToTheServersStdoutOrStderrAndCancelSendsNothing()
        {
            Assert.Equal("Hello: to stdout", sendMessage("to stdout", false, true).Trim());
            Assert.Equal("IcePack-Server 'Hello': message delivered", viewer.status);
            Assert.Equal("Hello: to stderr", sendMessage("to stderr", true, true).Trim());
            // Cancel writes nothing and clears the status line.
            Assert.Equal("", sendMessage("never sent", false, false));
            Assert.Equal("", viewer.status);

            // A server that is not running is not sent the message.
            viewer.click(StopServer, "Ice Servers/Hello");
            // With Hello stopped, nothing is written and the status reports a failed delivery.
            Assert.Equal("", sendMessage("to a stopped server", false, true));
            Assert.Equal("IcePack-Server 'Hello': message delivery failed", viewer.status);
        }

        [Fact]
        public void TheUpdaterRedrawsAChangedStateWithinItsPoll()
        {
            // The change is made outside the window, so only the viewer's periodic updater can
            // redraw it. The loop checks the icon every 200 ms for up to 30 seconds.
            viewer.registry.admin.stopServer("Hello");
            int red = Array.IndexOf(MainForm.icons, "traficred");
            for(int waited = 0; waited < 30000 && icon("Ice Servers/Hello") != red; waited += 200)
            {
                Thread.Sleep(200);
            }
            Assert.Equal(red, icon("Ice Servers/Hello"));
            // Both entries for Hello change: the one under Ice Servers and the one under its node.
            Assert.Equal(red, icon("Ice Nodes/alpha/Hello"));
            Assert.Equal("Updating 'Hello'", viewer.status);
        }

        [Fact]
        public void ANodeOrServerActionOnAnotherEntryShowsInvalidSelection()
        {
            // A node action on a server entry, or a server action on a node entry, shows an
            // Invalid selection box and changes nothing in the registry.
            viewer.click(ShutdownNode, "Ice Servers/Hello");
            Form box = ViewerHost.waitForOpenForm("Invalid selection", 10000);
            Assert.NotNull(box);
            box.Invoke((Action)box.Close);
            Assert.True(viewer.registry.admin.pingNode("alpha"));

            viewer.click(StopServer, "Ice Nodes/alpha");
            box = ViewerHost.waitForOpenForm("Invalid selection", 10000);
            Assert.NotNull(box);
            box.Invoke((Action)box.Close);
            Assert.Equal(ServerState.Active, viewer.registry.admin.getServerState("Hello"));
        }

        [Fact]
        public void TheRegistryGoingAwayEndsTheViewerWithItsMessage()
        {
            // Losing the registry makes the updater fail, and once its error box is closed the
            // viewer exits.
            viewer.registry.server.destroy();
            Form box = ViewerHost.waitForOpenForm("Error: Exception in Updater", 30000);
            Assert.NotNull(box);
            box.Invoke((Action)box.Close);
            Assert.True(viewer.closed.WaitOne(30000));
        }

        [Fact]
        public void FileExitClosesTheViewer()
        {
            // The Exit menu item ends Program.Main with exit code 0.
            viewer.ui(() => viewer.field<MenuItem>("menuItemExit").PerformClick());
            Assert.True(viewer.closed.WaitOne(30000));
            Assert.Equal(0, viewer.exitCode);
        }

        [Fact]
        public void AnUnreachableRegistryAtTheStartIsShownAndTheViewerExitsNonZero()
        {
            int exitCode = -1;
            ManualResetEvent exited = new ManualResetEvent(false);
            // This viewer is started without ViewerHost, so the test waits for its exit itself.
            // Its proxy points where nothing listens, so it shows a start error and returns 1 once
            // the box is closed.
            ViewerHost.start("IcePack/Admin:tcp -h localhost -p 1", code =>
            {
                exitCode = code;
                exited.Set();
            });
            Form box = ViewerHost.waitForOpenForm("Error: Exception during Registry-Viewer start", 30000);
            Assert.NotNull(box);
            box.Invoke((Action)box.Close);
            Assert.True(exited.WaitOne(30000));
            Assert.Equal(1, exitCode);
        }
    }
}
