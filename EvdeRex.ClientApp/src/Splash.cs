using System.Drawing;
using System.Windows.Forms;

namespace EvdeRex.ClientApp
{
    /// <summary>
    /// Shown while the main window builds: the logo and the product name.
    /// </summary>
    public class Splash : Form
    {
        public Splash()
        {
            // No border and no taskbar button: the splash is a passing window, centred on the
            // screen, that is shown while the main window builds.
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackColor = Talribex.T_Controls.Consts.TALRIBEX_COLOR;
            ClientSize = new Size(360, 160);
            // The logo and the text box both fit the 360x160 client area with 16-pixel margins.
            // The logo spans x 16..144 and the text spans 160..344, leaving 16 pixels up to 360.
            Controls.Add(new PictureBox { Image = Properties.Resources_custom.LOGO, SizeMode = PictureBoxSizeMode.Zoom, Bounds = new Rectangle(16, 16, 128, 128) });
            Controls.Add(new Label
            {
                Text = Application.ProductName + "\n" + Application.ProductVersion,
                ForeColor = Color.White,
                Font = new Font(FontFamily.GenericSansSerif, 12F, FontStyle.Bold),
                Bounds = new Rectangle(160, 16, 184, 128),
                TextAlign = ContentAlignment.MiddleLeft
            });
        }
    }
}
