namespace Cylerel.MessageNotify
{
    partial class MessageNotify
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.appLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.msgLabel = new System.Windows.Forms.Label();
            this.closeButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // appLabel
            // 
            this.appLabel.Location = new System.Drawing.Point(8, 6);
            this.appLabel.Name = "appLabel";
            this.appLabel.Size = new System.Drawing.Size(250, 20);
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.titleLabel.Location = new System.Drawing.Point(8, 30);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(284, 22);
            // 
            // msgLabel
            // 
            this.msgLabel.Location = new System.Drawing.Point(8, 56);
            this.msgLabel.Name = "msgLabel";
            this.msgLabel.Size = new System.Drawing.Size(284, 56);
            // 
            // closeButton
            // 
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Location = new System.Drawing.Point(266, 2);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(30, 24);
            this.closeButton.Text = "×";
            this.closeButton.Click += closeButton_Click;
            // 
            // MessageNotify
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(300, 120);
            this.Controls.Add(this.appLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.msgLabel);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "MessageNotify";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.Label appLabel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label msgLabel;
        private System.Windows.Forms.Button closeButton;
    }
}
