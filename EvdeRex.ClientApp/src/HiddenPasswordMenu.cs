using System;
using System.Drawing;
using System.Windows.Forms;
using EvdeRex.ClientApp.International;
using EvdeRex.Core;
using EvdeRex.Log;
using Talribex.T_Controls;

namespace EvdeRex.ClientApp
{
    /// <summary>
    /// Changes the remote-control password: the old one, the new one and its repetition.
    /// </summary>
    public class HiddenPasswordMenu : Form
    {
        /// <summary>
        /// Letters and digits, at least 4.
        /// </summary>
        internal const string PASSWORD_RULE = "^[A-Za-z0-9_]{4,}$";

        internal readonly TextBox tb_old = new TextBox { UseSystemPasswordChar = true };
        internal readonly TextBox tb_new = new TextBox { UseSystemPasswordChar = true };
        internal readonly TextBox tb_repeat = new TextBox { UseSystemPasswordChar = true };
        internal readonly Button button_ok = new Button { Text = "OK" };

        public HiddenPasswordMenu()
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 150);
            var labels = new[] { "Old password:", "New password:", "Repeat password:" };
            var boxes = new[] { tb_old, tb_new, tb_repeat };
            for (int i = 0; i < boxes.Length; i++)
            {
                // Rows are 32 px apart, and each label sits 3 px below its box. For the second row
                // the label is at y=47 and the box at y=44.
                Controls.Add(new Label { Text = labels[i], Bounds = new Rectangle(12, 15 + i * 32, 120, 20) });
                boxes[i].Bounds = new Rectangle(140, 12 + i * 32, 165, 22);
                Controls.Add(boxes[i]);
            }
            var cancel = new Button { Text = Talribex.T_Controls.Utility.ButtonCaption.GetName(Talribex.T_Controls.Utility.ButtonCaption.Enum_button.CANCEL), DialogResult = DialogResult.Cancel, Bounds = new Rectangle(230, 112, 75, 26) };
            button_ok.Bounds = new Rectangle(145, 112, 75, 26);
            // button_ok has no DialogResult, so it never closes the form by itself. Only a
            // successful ChangePassword closes it, through Enter (AcceptButton) or a click.
            button_ok.Click += (s, e) => ChangePassword();
            Controls.Add(button_ok);
            Controls.Add(cancel);
            AcceptButton = button_ok;
            // Escape closes the form with Cancel and saves nothing.
            CancelButton = cancel;
        }

        /// <summary>
        /// Checks the three boxes and saves the new password; each failure shows its message.
        /// </summary>
        internal void ChangePassword()
        {
            string error = null;
            // Only the first failing check is reported. The order is: empty box, wrong old
            // password, bad format of the new one, repeat mismatch.
            if (tb_old.Text.Length == 0 || tb_new.Text.Length == 0 || tb_repeat.Text.Length == 0)
                error = Strings.ERROR_PASSWORD_EMPTY;
            else if (tb_old.Text != GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__TCP_MONITOR_PASSWORD))
                error = Strings.ERROR_INVALID_PASSWORD;
            else if (!System.Text.RegularExpressions.Regex.IsMatch(tb_new.Text, PASSWORD_RULE))
                error = Strings.ERROR_PASSWORD_BAD_FORMAT;
            else if (tb_new.Text != tb_repeat.Text)
                error = Strings.ERROR_PASSWORD_NOT_MATCH;

            if (error != null)
            {
                T_messageBox.Show(error, Strings.LABEL_ERROR, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Error);
                return;
            }
            // Reached only when all four checks pass.
            GeneralSettings.Save(GeneralSettings.Enum_EvdeRex_settings.CLIENT__TCP_MONITOR_PASSWORD, tb_new.Text);
            TLogger.Info("Remote control password changed");
            T_messageBox.Show(Strings.INFO_PASSWORD_CHANGED, Strings.LABEL_INFORMATION, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Information);
            // Set before Close so the caller of ShowDialog sees OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
