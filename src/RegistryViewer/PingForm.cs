/*
 * Dialog that measures round trips to the registry. Load starts a worker thread that waits on
 * startEvent. Start pings once on the UI thread, sets running to 1 and signals the worker, which
 * calls ice_ping in a timed loop, counting calls, until running becomes 0, then stores the elapsed
 * time and sets stoppedEvent. Stop clears running, waits for that event and prints the total time
 * and the average time per ping. A ping failure on either thread sets failure, closes the form and
 * makes the dialog result Abort instead of OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Ice;

namespace RegistryViewer
{
    class PingForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Called through BeginInvoke so the worker thread can close the form on the UI thread.
        /// </summary>
        private delegate void CloseNotifier();
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox textBox1;
        private Button startButton;
        private Button cancelButton;
        private Button stopButton;

        private IcePack.AdminPrx admin;
        private Utils.StopWatch sw;

        private Thread thread;
        private AutoResetEvent startEvent;
        private AutoResetEvent stoppedEvent;

        private CloseNotifier notifyClose;

        private double time;
        private long loops;
        /// <summary>
        /// 1 while a ping pass should run and 0 otherwise; changed only through Interlocked calls.
        /// </summary>
        private int running; // accessed by multiple threads
        /// <summary>
        /// Chooses the dialog result when the form closes: Abort if set, OK if not.
        /// </summary>
        private bool failure;

        public PingForm(IcePack.AdminPrx adminPrx)
        {
            InitializeComponent();
            this.admin = adminPrx;
            this.sw = new Utils.StopWatch();
            this.thread = null;
            this.notifyClose = new CloseNotifier(this.closePingForm);
        }

        private void InitializeComponent()
        {
            this.stopButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.startButton = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            //
            // stopButton
            //
            this.stopButton.Enabled = false;
            this.stopButton.Location = new System.Drawing.Point(192, 24);
            this.stopButton.Name = "stopButton";
            this.stopButton.TabIndex = 1;
            this.stopButton.Text = "Stop";
            this.stopButton.Click += new System.EventHandler(this.stopButtonClick);
            //
            // cancelButton
            //
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(304, 24);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.Click += new System.EventHandler(this.cancelButtonClick);
            //
            // startButton
            //
            this.startButton.Location = new System.Drawing.Point(56, 24);
            this.startButton.Name = "startButton";
            this.startButton.TabIndex = 0;
            this.startButton.Text = "Start";
            this.startButton.Click += new System.EventHandler(this.startButtonClick);
            //
            // textBox1
            //
            this.textBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.textBox1.Font = new System.Drawing.Font("Tahoma", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point,
					((System.Byte)(0)));
            this.textBox1.Location = new System.Drawing.Point(0, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(428, 260);
            this.textBox1.TabIndex = 0;
            this.textBox1.Text = "";
            //
            // panel1
            //
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.textBox1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(432, 264);
            this.panel1.TabIndex = 0;
            //
            // panel2
            //
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel2.Controls.Add(this.cancelButton);
            this.panel2.Controls.Add(this.stopButton);
            this.panel2.Controls.Add(this.startButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(0, 264);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(432, 70);
            this.panel2.TabIndex = 1;
            //
            // PingForm
            //
            this.AcceptButton = this.startButton;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(432, 334);
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Name = "PingForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ping Ice-Registry";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PingFormClosing);
            this.Load += new System.EventHandler(this.PingFormLoad);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        void closePingForm()
        {
            this.Close();
        }

        private void runPing()
        {
            // AutoResetEvent lets one Set through and then resets, so each Start click runs
            // exactly one measurement pass.
            while (startEvent.WaitOne())
            {
                failure = false;
                loops = 0;
                // The admin lock is held for the whole pass, so other code that locks admin waits
                // until the loop ends.
                lock (admin)
                {
                    sw.start();
                    // CompareExchange(ref running, 1, 1) is an atomic read: it returns the current
                    // value and only swaps 1 for 1, so it never changes the flag.
                    while (Interlocked.CompareExchange(ref running, 1, 1) == 1)
                        // exits loop when running == 0
                    {
                        try
                        {
                            admin.ice_ping();
                            loops++;
                        }
                        catch (System.Exception e)
                        {
                            System.Diagnostics.Debug.Assert(!failure, "PingForm.runPing() error", "Loop exception: enter - failure is alredy set");
                            failure = true;
                            string msg = "The Ice Registry could not be reached:\r\n" +
                                "Exception: " + e.ToString() + "\r\n" +
                                "***The Ice Registry-Viewer will be terminated***\r\n";
                            System.Windows.Forms.MessageBox.Show(msg, "Error: Exception during Registry ping loop",
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            // Clearing running here lets PingFormClosing skip its wait on
                            // stoppedEvent, because the worker is already leaving the loop.
                            Interlocked.Exchange(ref running, 0);
                            // close running form
                            BeginInvoke(notifyClose);
                            break;
                        }
                    }
                    sw.stop();
                }
                // Seconds, as returned by StopWatch.elapsed.
                time = sw.elapsed();
                stoppedEvent.Set();
            }
        }

        private void startButtonClick(System.Object sender, System.EventArgs e)
        {
            // trigger thread to start ping loop
            startButton.Enabled = false;
            try
            {
                lock (admin)
                {
                    admin.ice_ping(); // check for root-access just once to disable connection dialog to stop blocking
                }
                stopButton.Enabled = true;
                stopButton.Focus(); // force change before thread changes it back
                // running must be 1 before the signal, or the worker could test the flag, see 0
                // and end the pass at once.
                Interlocked.Exchange(ref running, 1);
                startEvent.Set();
            }
            catch (System.Exception ex)
            {
                string msg = "The Ice-Registry could not be reached:\r\n" +
                    "Exception: " + ex.ToString() + "\r\n" +
                    "***The Ice Registry-Viewer will be terminated***\r\n";
                System.Windows.Forms.MessageBox.Show(msg, "Error: Exception during Registry ping start",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // Makes the dialog result Abort when the form closes.
                failure = true;
                Close();
            }
        }

        private void stopButtonClick(System.Object sender, System.EventArgs e)
        {
            stopButton.Enabled = false;
            // trigger thread to stop ping loop
            Interlocked.Exchange(ref running, 0);
            // display performance data
            stoppedEvent.WaitOne();
            textBox1.AppendText("Elapsed time: " + time.ToString("F3") + " seconds - " +
                "Numer of pings to Ice-Registry: " + loops.ToString() + "\r\n");
            // Example: 2.5 seconds and 1000 pings give 2.5 * 1000 / 1000 = 2.500 ms per ping.
            textBox1.AppendText("Time per ping to Ice-Registry: " + (time * 1000 / loops).ToString("F3") + " ms\r\n\r\n");
            this.startButton.Enabled = true;
            this.startButton.Focus();
        }

        private void cancelButtonClick(System.Object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void PingFormLoad(System.Object sender, System.EventArgs e)
        {
            // Each Load resets the flags, creates new events and starts a new worker thread.
            running = 0;
            failure = false;
            this.textBox1.Clear();
            this.stopButton.Enabled = false;
            this.cancelButton.Enabled = true;
            this.startButton.Enabled = true;
            this.startButton.Focus();
            this.startEvent = new AutoResetEvent(false);
            this.stoppedEvent = new AutoResetEvent(false);
            this.thread = new Thread(new ThreadStart(runPing));
            this.thread.Start();
        }

        private void PingFormClosing(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // If a pass is running, this clears the flag and waits for the pass to finish. The
            // idle worker, blocked on startEvent, is then aborted and joined before the events are
            // closed.
            if (Interlocked.CompareExchange(ref running, 0, 1) == 1)
                // wait till thread loop finishes
                stoppedEvent.WaitOne();
            if (this.thread != null)
            {
                if (this.thread.IsAlive)
                {
                    this.thread.Abort();
                    this.thread.Join();
                }
            }
            this.thread = null;
            this.startButton.Enabled = true;
            this.startButton.Focus();
            this.startEvent.Close();
            this.stoppedEvent.Close();
            this.DialogResult = failure ? DialogResult.Abort : DialogResult.OK;
        }
    }
}
