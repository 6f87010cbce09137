using System;
using System.Drawing;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    /// <summary>
    /// Button with its own colours when enabled, disabled or blinking, and a tooltip telling why
    /// it is disabled.
    /// </summary>
    public class T_Button : Button
    {
        /// <summary>
        /// This is a Windows Forms timer, so Tick runs on the UI thread and may set colours
        /// directly.
        /// </summary>
        private readonly Timer blinkTimer = new Timer();
        private readonly ToolTip disabledTip = new ToolTip();
        private bool blinkOn;

        /// <summary>
        /// Changing a colour property does not repaint. The new colour appears at the next Enabled
        /// change, Blinking set or blink tick.
        /// </summary>
        public Color NormalBackColor { get; set; } = Consts.DEFAULT_BUTTON_BACK_COLOR;
        public Color NormalForeColor { get; set; } = Consts.DEFAULT_BUTTON_FORE_COLOR;
        public Color DisabledBackColor { get; set; } = Consts.DEFAULT_BUTTON_BACK_COLOR_WHEN_DISABLED;
        public Color DisabledForeColor { get; set; } = Consts.DEFAULT_BUTTON_FORE_COLOR_WHEN_DISABLED;
        public Color BlinkBackColor { get; set; } = Consts.DEFAULT_BUTTON_BACK_BLINK_COLOR;
        public Color BlinkForeColor { get; set; } = Consts.DEFAULT_BUTTON_FORE_BLINK_COLOR;

        /// <summary>
        /// Text shown in a tooltip over the parent while the button is disabled.
        /// </summary>
        public string DisabledMessage { get; set; } = string.Empty;

        /// <summary>
        /// Blink half-period in milliseconds.
        /// </summary>
        public int Duration
        {
            get { return blinkTimer.Interval; }
            set { blinkTimer.Interval = value; }
        }

        public bool Blinking
        {
            get { return blinkTimer.Enabled; }
            set
            {
                // Starting or stopping always restarts from the normal phase, so a stopped button
                // never stays in blink colours.
                blinkTimer.Enabled = value;
                blinkOn = false;
                ApplyColors();
            }
        }

        public T_Button()
        {
            blinkTimer.Interval = 500;
            blinkTimer.Tick += (s, e) => { blinkOn = !blinkOn; ApplyColors(); };
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            ApplyColors();
            // A button without a parent gets no tooltip. One added to a parent later gets its tip
            // only when Enabled changes again.
            if (Parent != null)
            {
                // The tip goes on the parent because a disabled button gets no mouse events. It
                // covers the whole parent, and it is cleared when the button is enabled again or
                // the message is empty.
                if (!Enabled && !string.IsNullOrEmpty(DisabledMessage))
                    disabledTip.SetToolTip(Parent, DisabledMessage);
                else
                    disabledTip.SetToolTip(Parent, null);
            }
        }

        private void ApplyColors()
        {
            // Disabled wins over blinking: the timer keeps ticking, but the disabled colours stay.
            if (!Enabled)
            {
                BackColor = DisabledBackColor;
                ForeColor = DisabledForeColor;
            }
            else if (blinkOn)
            {
                BackColor = BlinkBackColor;
                ForeColor = BlinkForeColor;
            }
            else
            {
                BackColor = NormalBackColor;
                ForeColor = NormalForeColor;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                blinkTimer.Dispose();
                disabledTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
