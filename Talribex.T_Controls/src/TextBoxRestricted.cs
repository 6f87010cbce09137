using System.ComponentModel;

namespace Talribex.T_Controls
{
    /// <summary>
    /// Text box whose rule names what is not allowed: the text is invalid where it matches InvalidSet.
    /// </summary>
    public class TextBoxRestricted : TextBoxWithRules
    {
        [Description("Set di caratteri non consentiti in forma regular expression")]
        public string InvalidSet
        {
            get { return ValidSet; }
            set
            {
                ValidSet = value;
                Reversed = true;
                Check(true);
            }
        }
    }
}
