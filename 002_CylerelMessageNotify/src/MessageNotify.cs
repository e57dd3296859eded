using Cylerel.MessageNotify.Models;
using System;
using System.Windows.Forms;

namespace Cylerel.MessageNotify
{
    /// <summary>
    /// 单条消息弹窗
    /// </summary>
    public partial class MessageNotify : Form
    {
        /// <summary>
        /// y is the stacking index: 5 sits at the bottom-right of the working area and each step
        /// above 5 places the pop-up one pop-up higher.
        /// </summary>
        public MessageNotify(ListItem item, int y, string ApplicationName)
        {
            InitializeComponent();
            this.Text = item.title;
            appLabel.Text = ApplicationName;
            titleLabel.Text = item.title;
            msgLabel.Text = item.msg;

            var area = Screen.PrimaryScreen.WorkingArea;
            this.Location = new System.Drawing.Point(area.Right - this.Width, area.Bottom - this.Height * (y - 4));
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
