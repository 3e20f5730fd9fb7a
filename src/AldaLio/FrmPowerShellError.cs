/*
 * Defines a fixed-size dialog with an icon, a message label, a "Do not show this message again"
 * checkbox, and Retry and Cancel buttons. The caller sets labelMessage, shows the form, then reads
 * the DialogResult (Retry or Cancel) and the public checkbox. The form itself holds no logic, and
 * its Load handler is empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AldaLio
{
    public class FrmPowerShellError : Form
    {
        public FrmPowerShellError()
        {
            bool initialized = false;
            try
            {
                InitializeComponent();
                initialized = true;
            }
            finally
            {
                // If InitializeComponent throws, the half-built form is disposed here and then the
                // exception propagates.
                if (!initialized)
                {
                    base.Dispose(true);
                }
            }
        }

        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Enter triggers buttonOK, which is labeled Cancel and returns DialogResult.Cancel;
        /// buttonRetry returns DialogResult.Retry.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AldaLio.FrmPowerShellError));
            checkBoxDoNotShow = new CheckBox();
            labelMessage = new Label();
            buttonOK = new Button();
            pictureBox1 = new PictureBox();
            buttonRetry = new Button();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            this.SuspendLayout();
            checkBoxDoNotShow.AutoSize = true;
            checkBoxDoNotShow.Location = new System.Drawing.Point(12, 223);
            checkBoxDoNotShow.Name = "checkBoxDoNotShow";
            checkBoxDoNotShow.Size = new System.Drawing.Size(179, 17);
            checkBoxDoNotShow.TabIndex = 0;
            checkBoxDoNotShow.Text = "Do not show this message again";
            checkBoxDoNotShow.UseVisualStyleBackColor = true;
            labelMessage.Location = new System.Drawing.Point(86, 13);
            labelMessage.Name = "labelMessage";
            labelMessage.Size = new System.Drawing.Size(450, 205);
            labelMessage.TabIndex = 1;
            labelMessage.Text = "Message";
            buttonOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonOK.Location = new System.Drawing.Point(461, 221);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new System.Drawing.Size(75, 23);
            buttonOK.TabIndex = 2;
            buttonOK.Text = "Cancel";
            buttonOK.UseVisualStyleBackColor = true;
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
            pictureBox1.Location = new System.Drawing.Point(12, 13);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(68, 60);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            pictureBox1.TabIndex = 3;
            pictureBox1.TabStop = false;
            buttonRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            buttonRetry.Location = new System.Drawing.Point(380, 221);
            buttonRetry.Name = "buttonRetry";
            buttonRetry.Size = new System.Drawing.Size(75, 23);
            buttonRetry.TabIndex = 4;
            buttonRetry.Text = "Retry";
            buttonRetry.UseVisualStyleBackColor = true;
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(548, 248);
            this.Controls.Add(this.buttonRetry);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.checkBoxDoNotShow);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPowerShellError";
            StartPosition = FormStartPosition.CenterParent;
            this.Text = "PageMaster Unified Device Administrator";
            this.Load += new System.EventHandler(FrmPowerShellError_Load);
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void FrmPowerShellError_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // With disposing true, the component container is freed first and base cleanup still
            // runs in the finally; with false, only base cleanup runs.
            if (disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        public CheckBox checkBoxDoNotShow;
        public Label labelMessage;
        private Button buttonOK;
        private PictureBox pictureBox1;
        public Button buttonRetry;
        private System.ComponentModel.Container components;
    }
}
