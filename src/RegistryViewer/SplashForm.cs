namespace RegistryViewer
{
    using System.Windows.Forms;
    using System.Resources;

    using System.Drawing;
    using System.Drawing.Drawing2D;

    using System;
    using System.Threading;

    /// <summary>
    /// Provides the form to be displayed while the viewer is being
    /// initialized.
    /// </summary>
    partial class SplashForm : Form
    {
        /// <summary>
        /// The splash text.
        /// </summary>
        static string splashText= "Ice Registry-Viewer";

        /// <summary>
        /// The assembly into which the background picture resides.
        /// </summary>
        static string resource= "RegViewerImages";

        /// <summary>
        /// Identifyies the background picture.
        /// </summary>
        static string splashImage= "ice";

        /// <summary>
        /// Display an explanatory label.
        /// </summary>
        Label label;

        /// <summary>
        /// A picture box containing a background picture.
        /// </summary>
        PictureBox pictureBox;

        /// <summary>
        /// Stores the event object, sharing the splash form creation event.
        /// </summary>
        AutoResetEvent createEvent;

        /// <summary>
        /// Updates the text displayed in the splash form, based on some external
        /// action.
        /// </summary>
        /// <param name="activity">Informs the activity that has just started,
        ///                        or just finished.</param>
        public void updateSplash(string activity)
        {
            label.Text= activity;
        }

        /// <summary>
        /// Closes the splas form, releasing the controlling thread from its
        /// 'show' cycle..
        /// </summary>
        public void closeSplash()
        {
            base.Close();
        }

        /// <summary>
        /// Notifies the form handle as already been created, warning the
        /// main thread to continue.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Ignored.</param>
        void OnHandleCreated(object sender, EventArgs e)
        {
            createEvent.Set();
        }

        /// <summary>
        /// Paints the splash text accross the background picture.
        /// </summary>
        /// <param name="sender">Ignored.</param>
        /// <param name="e">Contains the the picture box graphics context.</param>
        void pictureBoxPaint(object sender, PaintEventArgs e)
        {
            GraphicsPath path= new GraphicsPath();
            FontFamily family= new FontFamily("Tahoma");
            StringFormat format= new StringFormat();
            path.AddString(splashText,
                           family,
                           1,
                           16,
                           new Point(0,0),
                           format);
            family.Dispose();
            format.Dispose();

            Region region= new Region(path);
            path.Dispose();

            Graphics graph= e.Graphics;
            RectangleF bound= region.GetBounds(graph);
            float areaWidth= pictureBox.DisplayRectangle.Width;
            float areaHeight= pictureBox.DisplayRectangle.Height;
            float x= (areaWidth - bound.Width) / 2;
            float y= (areaHeight - bound.Height) / 4;

            region.Translate(x, y);
            using( SolidBrush solidBrush= new SolidBrush(Color.DarkSlateBlue) )
            {
                graph.FillRegion(solidBrush, region);
            }
            region.Dispose();
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources= 
                new System.Resources.ResourceManager(typeof(SplashForm));
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.label = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox.Image")));
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(292, 236);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox.TabIndex = 4;
            this.pictureBox.TabStop = false;
            // 
            // label
            // 
            this.label.BackColor = System.Drawing.SystemColors.Highlight;
            this.label.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label.Location = new System.Drawing.Point(0, 213);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(292, 23);
            this.label.TabIndex = 3;
            this.label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SplashForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(292, 236);
            this.ControlBox = false;
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);

        }
        #endregion
    }
}
