using System.Drawing;
using System.Windows.Forms;

namespace EvdeRex.InstallWizard
{
    /// <summary>
    /// Shows what the driver warning of the given system looks like during the virtual port setup,
    /// so the user knows to accept it (the picture is a blank placeholder).
    /// </summary>
    class WarningFormDemo : Form
    {
        public WarningFormDemo(Enum_OS os)
        {
            Text = os == Enum_OS.XP ? "Hardware Installation" : "Windows Security";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(420, 260);
            Controls.Add(new PictureBox { Image = new Bitmap(396, 160), BorderStyle = BorderStyle.FixedSingle, Bounds = new Rectangle(12, 12, 396, 160) });
            Controls.Add(new Label
            {
                Bounds = new Rectangle(12, 180, 396, 40),
                Text = os == Enum_OS.XP
                    ? "When this warning appears, click \"Continue Anyway\"."
                    : "When this warning appears, click \"Install this driver software anyway\" (or \"Install\")."
            });
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(333, 226, 75, 26) };
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
