/*
 * Static readonly colours for controls and buttons in their normal, disabled, error and blink
 * states; TextBoxWithRules copies its normal, disabled and error colours from here in its
 * constructor.
 */
using System.Drawing;

namespace Talribex.T_Controls
{
    public static class Consts
    {
        public static readonly Color TALRIBEX_COLOR = Color.FromArgb(62, 94, 150);
        public static readonly Color DEFAULT_CONTROL_BACK_COLOR = Color.FromArgb(240, 240, 255);
        public static readonly Color DEFAULT_CONTROL_FORE_COLOR = Color.Black;
        /// <summary>
        /// Copies the normal back colour, so a disabled control differs only by gray text; static
        /// fields initialize in declaration order, so it must stay below its source.
        /// </summary>
        public static readonly Color DEFAULT_CONTROL_BACK_COLOR_WHEN_DISABLED = DEFAULT_CONTROL_BACK_COLOR;
        public static readonly Color DEFAULT_CONTROL_FORE_COLOR_WHEN_DISABLED = Color.Gray;
        public static readonly Color DEFAULT_CONTROL_BACK_COLOR_WHEN_ERROR_OCCURS = Color.NavajoWhite;
        public static readonly Color DEFAULT_CONTROL_FORE_COLOR_WHEN_ERROR_OCCURS = Color.Red;
        /// <summary>
        /// Uses TALRIBEX_COLOR, which must stay declared above this line.
        /// </summary>
        public static readonly Color DEFAULT_BUTTON_BACK_COLOR = TALRIBEX_COLOR;
        public static readonly Color DEFAULT_BUTTON_FORE_COLOR = Color.White;
        public static readonly Color DEFAULT_BUTTON_BACK_COLOR_WHEN_DISABLED = Color.FromArgb(22, 31, 50);
        public static readonly Color DEFAULT_BUTTON_FORE_COLOR_WHEN_DISABLED = Color.Gray;
        public static readonly Color DEFAULT_BUTTON_BACK_BLINK_COLOR = Color.Red;
        public static readonly Color DEFAULT_BUTTON_FORE_BLINK_COLOR = Color.Gray;
    }
}
