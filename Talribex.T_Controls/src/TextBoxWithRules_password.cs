using System;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    /// <summary>
    /// Componente per immettere delle password. Il testo viene sempre mascherato tranne quando il mouse è sopra
    /// </summary>
    public partial class TextBoxWithRules_password : TextBoxWithRules
    {
        /// <summary>
        /// Handlers are added or removed only when the value changes, so they are never attached
        /// twice.
        /// </summary>
        public bool ShowPasswordWithMouse
        {
            get { return _showPswWithMouse; }
            set
            {
                if (value && !_showPswWithMouse)
                {
                    MouseLeave += TextBoxWithRules_password_MouseLeave;
                    MouseHover += TextBoxWithRules_password_MouseHover;
                }
                else if (!value && _showPswWithMouse)
                {
                    MouseLeave -= TextBoxWithRules_password_MouseLeave;
                    MouseHover -= TextBoxWithRules_password_MouseHover;
                }

                _showPswWithMouse = value;
            }
        }

        public bool AlwaysHidden
        {
            get { return _alwaysHidden; }
            set
            {
                _alwaysHidden = value;

                // Masks the text whether the value is true or false. Unmasking happens later, only
                // while the box is not always hidden.
                UseSystemPasswordChar = true;
            }
        }



        private bool _mouseOver;
        private bool _showPswWithMouse;
        private bool _alwaysHidden;

        public TextBoxWithRules_password()
        {
            ShowPasswordWithMouse = true;
            AlwaysHidden = false;
            InitializeComponent();
            UseSystemPasswordChar = true;

            // Added after the base validation handler, so IsValid is already updated when this
            // runs.
            TextChanged += TextBoxWithRules_password_TextChanged;
        }


        #region Metodi

        private void TextBoxWithRules_password_MouseHover(object sender, EventArgs e)
        {
            _mouseOver = true;

            if (!AlwaysHidden)
            {
                UseSystemPasswordChar = false;
            }
        }

        private void TextBoxWithRules_password_MouseLeave(object sender, EventArgs e)
        {
            _mouseOver = false;

            if (!AlwaysHidden)
            {
                // Invalid text stays visible after the mouse leaves.
                UseSystemPasswordChar = IsValid;
            }
        }

        private void TextBoxWithRules_password_TextChanged(object sender, EventArgs e)
        {
            if (!AlwaysHidden)
            {
                UseSystemPasswordChar = !_mouseOver && IsValid;
            }
        }

        protected override void SayError(bool lightmode = false)
        {
            // Forcing valid first makes the base method, which acts only on a change, always
            // recolour and show the tooltip.
            _isValid = true;
            base.SayError(lightmode);

            if (!AlwaysHidden)
                UseSystemPasswordChar = false;           // nel caso di errore mostro sempre il testo
        }

        protected override void SayOK()
        {
            // Forcing invalid first makes the base method always restore the normal colours; a
            // disabled box keeps its disabled colours.
            _isValid = !Enabled;
            base.SayOK();

            if (!AlwaysHidden)
                UseSystemPasswordChar = !_mouseOver;      // nel caso di regole rispettate mostro il testo solo se il mouse è sopra
        }

        #endregion
    }
}
