/*
 * A fixed-size modal dialog that collects one line of message text and a choice of stdout or
 * stderr. It closes with Yes on Send or Enter, and with Cancel on Cancel or Escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace RegistryViewer
{
	/// <summary>
	/// Form window to write a message to a server standard output or error.
	/// </summary>
	internal class MessageForm : Form
	{
		public MessageForm() : base()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.messageText = new System.Windows.Forms.TextBox();
			this.groupBoxText = new System.Windows.Forms.GroupBox();
			this.messageLabel = new System.Windows.Forms.Label();
			this.groupBoxDestination = new System.Windows.Forms.GroupBox();
			this.radioButtonStderr = new System.Windows.Forms.RadioButton();
			this.radioButtonStdout = new System.Windows.Forms.RadioButton();
			this.buttonSend = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxText.SuspendLayout();
			this.groupBoxDestination.SuspendLayout();
			this.SuspendLayout();
			// 
			// messageText
			// 
			this.messageText.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.messageText.Location = new System.Drawing.Point(13, 54);
			this.messageText.Name = "messageText";
			this.messageText.ScrollBars = System.Windows.Forms.ScrollBars.Horizontal;
			this.messageText.Size = new System.Drawing.Size(515, 22);
			this.messageText.TabIndex = 0;
			// 
			// groupBoxText
			// 
			this.groupBoxText.Controls.Add(this.messageLabel);
			this.groupBoxText.Controls.Add(this.messageText);
			this.groupBoxText.ForeColor = System.Drawing.SystemColors.Highlight;
			this.groupBoxText.Location = new System.Drawing.Point(8, 8);
			this.groupBoxText.Name = "groupBoxText";
			this.groupBoxText.Size = new System.Drawing.Size(544, 116);
			this.groupBoxText.TabIndex = 0;
			this.groupBoxText.TabStop = false;
			this.groupBoxText.Text = "Message text";
			// 
			// messageLabel
			// 
			this.messageLabel.AutoSize = true;
			this.messageLabel.ForeColor = System.Drawing.SystemColors.WindowText;
			this.messageLabel.Location = new System.Drawing.Point(13, 33);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(165, 14);
			this.messageLabel.TabIndex = 1;
			this.messageLabel.Text = "Message to be written to server:";
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// groupBoxDestination
			// 
			this.groupBoxDestination.Controls.Add(this.radioButtonStderr);
			this.groupBoxDestination.Controls.Add(this.radioButtonStdout);
			this.groupBoxDestination.ForeColor = System.Drawing.SystemColors.Highlight;
			this.groupBoxDestination.Location = new System.Drawing.Point(8, 152);
			this.groupBoxDestination.Name = "groupBoxDestination";
			this.groupBoxDestination.Size = new System.Drawing.Size(544, 48);
			this.groupBoxDestination.TabIndex = 1;
			this.groupBoxDestination.TabStop = false;
			this.groupBoxDestination.Text = "Message destination";
			// 
			// radioButtonStderr
			// 
			this.radioButtonStderr.ForeColor = System.Drawing.SystemColors.WindowText;
			this.radioButtonStderr.Location = new System.Drawing.Point(192, 16);
			this.radioButtonStderr.Name = "radioButtonStderr";
			this.radioButtonStderr.TabIndex = 1;
			this.radioButtonStderr.Text = "stderr";
			// 
			// radioButtonStdout
			// 
			this.radioButtonStdout.Checked = true;
			this.radioButtonStdout.ForeColor = System.Drawing.SystemColors.WindowText;
			this.radioButtonStdout.Location = new System.Drawing.Point(15, 17);
			this.radioButtonStdout.Name = "radioButtonStdout";
			this.radioButtonStdout.TabIndex = 0;
			this.radioButtonStdout.TabStop = true;
			this.radioButtonStdout.Text = "stdout";
			// 
			// buttonSend
			// 
			this.buttonSend.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonSend.Location = new System.Drawing.Point(120, 232);
			this.buttonSend.Name = "buttonSend";
			this.buttonSend.TabIndex = 2;
			this.buttonSend.Text = "Send";
			this.buttonSend.Click += new System.EventHandler(this.ButtonSendClick);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(328, 232);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 3;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
			// 
			// MessageForm
			// 
			this.AcceptButton = this.buttonSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(560, 277);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSend);
			this.Controls.Add(this.groupBoxDestination);
			this.Controls.Add(this.groupBoxText);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MessageForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Server Message";
			this.groupBoxText.ResumeLayout(false);
			this.groupBoxText.PerformLayout();
			this.groupBoxDestination.ResumeLayout(false);
			this.ResumeLayout(false);
		}


		private void ButtonSendClick(object sender, System.EventArgs e)
		{
			// This replaces the button's own OK result with Yes, so a closing through Send or
			// Enter reports Yes.
			this.DialogResult = DialogResult.Yes;
		}


		private void ButtonCancelClick(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}


		// Controls.
		private Button buttonCancel;
		private Button buttonSend;
		private GroupBox groupBoxDestination;
		private Label messageLabel;
		private GroupBox groupBoxText;
		private RadioButton radioButtonStderr;
		public RadioButton radioButtonStdout;
		public TextBox messageText;
	}
}
