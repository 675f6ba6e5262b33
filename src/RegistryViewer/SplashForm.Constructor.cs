namespace RegistryViewer
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    partial class SplashForm
    {
        /// <summary>
        /// Builds the splash form; createEvent is set once its handle exists.
        /// </summary>
        /// <param name="created">The event the Splash thread waits on.</param>
        public SplashForm(AutoResetEvent created)
        {
            createEvent= created;
            InitializeComponent();
            HandleCreated+= new EventHandler(OnHandleCreated);
            pictureBox.Paint+= new PaintEventHandler(pictureBoxPaint);
        }
    }
}
