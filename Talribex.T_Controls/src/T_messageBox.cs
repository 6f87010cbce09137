using System.Windows.Forms;

namespace Talribex.T_Controls
{
    public enum T_MsgBoxButtons
    {
        OkOnly,
        YesNo,
        /// <summary>
        /// One button, to go back.
        /// </summary>
        Back
    }

    public enum T_MsgBoxIcon
    {
        Information,
        Question,
        Warning,
        Error,
        Stop
    }

    /// <summary>
    /// Message box with the library's button sets and icons. topMost shows it above every window.
    /// </summary>
    public static class T_messageBox
    {
        /// <summary>
        /// The short overloads all pass through to the last one, with OK and the information icon
        /// unless they say otherwise.
        /// </summary>
        public static DialogResult Show(string text, bool topMost)
        {
            return Show(text, string.Empty, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Information, topMost);
        }

        public static DialogResult Show(string text, string caption)
        {
            return Show(text, caption, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Information, false);
        }

        public static DialogResult Show(string text, string caption, bool topMost)
        {
            return Show(text, caption, T_MsgBoxButtons.OkOnly, T_MsgBoxIcon.Information, topMost);
        }

        public static DialogResult Show(string text, string caption, T_MsgBoxButtons buttons, T_MsgBoxIcon icon)
        {
            return Show(text, caption, buttons, icon, false);
        }

        public static DialogResult Show(string text, string caption, T_MsgBoxButtons buttons, T_MsgBoxIcon icon, bool topMost)
        {
            // Only YesNo gives two buttons. OkOnly and Back both show OK, so a Back box returns
            // DialogResult.OK.
            var boxButtons = buttons == T_MsgBoxButtons.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            if (!topMost)
                return MessageBox.Show(text, caption, boxButtons, ToMessageBoxIcon(icon));
            // A never-shown TopMost form owns the box, so the box opens above other windows. That
            // form is disposed when the box closes.
            using (var owner = new Form { TopMost = true })
                return MessageBox.Show(owner, text, caption, boxButtons, ToMessageBoxIcon(icon));
        }

        private static MessageBoxIcon ToMessageBoxIcon(T_MsgBoxIcon icon)
        {
            switch (icon)
            {
                case T_MsgBoxIcon.Question: return MessageBoxIcon.Question;
                case T_MsgBoxIcon.Warning: return MessageBoxIcon.Warning;
                case T_MsgBoxIcon.Error: return MessageBoxIcon.Error;
                case T_MsgBoxIcon.Stop: return MessageBoxIcon.Stop;
                // Information, and any value not listed, give the information icon.
                default: return MessageBoxIcon.Information;
            }
        }
    }
}
