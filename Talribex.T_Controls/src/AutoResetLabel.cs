using System;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    /// <summary>
    /// A non editable label that will display its default text (if it has one) after a fixed timeout
    /// </summary>
    public sealed partial class AutoResetLabel : Label
    {
        /// <summary>
        /// The default text of the label
        /// </summary>
        private string defaultText;

        /// <summary>
        /// The timer used to set the text back to the default
        /// </summary>
        private readonly Timer resetTimer;


        #region Properties

        /// <summary>
        /// Assigning here also shows the value at once, while SetDefaultString only stores it.
        /// </summary>
        public string DefaultText
        {
            get { return defaultText; }
            set
            {
                defaultText = value;

                Text = value;
            }
        }

        #endregion


        /// <summary>
        /// Default constructor
        /// </summary>
        public AutoResetLabel()
        {
            // Messages stay for 3000 ms (3 seconds) before the default text comes back.
            resetTimer = new Timer { Interval = 3000 };
            resetTimer.Tick += resetTimer_Tick;

            // defaultText is still null at this point, so the label starts with no text.
            Text = defaultText;
        }

        /// <summary>
        /// The timer has a set timeout to reset the messages
        /// </summary>
        /// <param name="sender">the timer</param>
        /// <param name="e">empty</param>
        private void resetTimer_Tick(object sender, EventArgs e)
        {
            resetTimer.Stop();

            Invoke(new Action(() => Text = defaultText));

        }

        /// <summary>
        /// This method is used to set the default string of the label, shown again when the timeout of a message occurs
        /// </summary>
        /// <param name="msg">The message to set as the default</param>
        public void SetDefaultString(string msg)
        {
            // The displayed text is left as it is; the new default appears at the next reset.
            defaultText = msg;
        }

        /// <summary>
        /// This method is used to display a given message until the timeout occurs before returning to the default
        /// </summary>
        /// <param name="msg">The message that gets displayed</param>
        public void ShowMessage(string msg)
        {
            if (Text != msg)
                Text = msg;
            // Stopping before starting restarts the countdown, so every message gets the full 3
            // seconds even if an earlier one was still showing.
            resetTimer.Stop();
            resetTimer.Start();
        }
    }
}
