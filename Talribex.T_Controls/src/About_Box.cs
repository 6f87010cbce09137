using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    /// <summary>
    /// About window: logo, product, version, company, copyright year and web site.
    /// </summary>
    public class About_Box : Form
    {
        private readonly PictureBox logo;

        /// <summary>
        /// Logo shown instead of the empty default one.
        /// </summary>
        public Image AlternativeLogoImage
        {
            get { return logo.Image; }
            set { logo.Image = value; }
        }

        /// <param name="topMost">true to keep the window above every other one</param>
        public About_Box(string title, string product, string company, string version, string webSite, string year, bool topMost)
        {
            Text = title;
            TopMost = topMost;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 200);

            logo = new PictureBox { Location = new Point(12, 12), Size = new Size(128, 128), SizeMode = PictureBoxSizeMode.Zoom };
            var info = new Label
            {
                Location = new Point(152, 12),
                Size = new Size(256, 128),
                Text = string.Format("{0}{4}Version {1}{4}© {2} {3}", product, version, year, company, Environment.NewLine)
            };
            var site = new LinkLabel { Location = new Point(152, 146), Size = new Size(256, 20), Text = webSite };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(333, 168) };
            AcceptButton = ok;
            Controls.AddRange(new Control[] { logo, info, site, ok });
        }
    }
}
