using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Talribex.T_Controls
{
    /// <summary>
    /// Estensione della textbox standard. 
    /// Permette di definire delimitazioni sull'intervallo di valori accettati, mediante l'uso di 
    /// regular expressions.
    /// </summary>
    public partial class TextBoxWithRules : TextBox, IValidable
    {
        #region eventi
        /// <summary>
        /// Evento lanciato quando viene modificato lo stato di abilitazione/disabilitazione del controllo
        /// </summary>
        public event EventHandler EnabledChanged;		// standard 

        #endregion

        #region proprietà

        /// <summary>
        /// Indica se il contenuto è valido
        /// </summary>
        [Description("Indica se il contenuto è valido")]
        public bool IsValid
        {
            get { return _isValid; }
        }
        /// <summary>
        /// Rigira il significato delle regole
        /// </summary>
        [Description("Rigira il significato delle regole")]
        public bool Reversed { get; set; }
        /// <summary>
        /// Set di caratteri consentiti in forma regular expression
        /// </summary>
        [Description("Set di caratteri consentiti in forma regular expression")]
        public string ValidSet { get; set; }
        /// <summary>
        /// Colore di sfondo in caso di errore
        /// </summary>
        [Description("Colore di sfondo in caso di errore")]
        public Color ErrorBackColor { get; set; }
        /// <summary>
        /// Colore del testo in caso di errore
        /// </summary>
        [Description("Colore del testo in caso di errore")]
        public Color ErrorForeColor { get; set; }

        private bool _allowEmpty;
        /// <summary>
        /// Ammette la stringa vuota come valida
        /// </summary>
        [Description("Ammette la stringa vuota come valida")]
        public bool AllowEmpty
        {
            get { return _allowEmpty; }
            set
            {
                _allowEmpty = value;
            }
        }


        private bool _checkActive;
        /// <summary>
        /// Abilita o disabilita il sistema di validazione
        /// </summary>
        [Description("Abilita o disabilita il sistema di validazione")]
        public bool CheckActive
        {
            get { return _checkActive; }
            // Revalidates at once. Turning checking off clears any error state through SayOK.
            set
            {
                _checkActive = value;

                Check(false);
            }
        }
        /// <summary>
        /// Messaggio in caso di errore
        /// </summary>
        [Description("Messaggio in caso di errore")]
        [Localizable(true)]
        public string MessageError { get; set; }
        /// <summary>
        /// Colore di sfondo nello stato normale
        /// </summary>
        [Description("Colore di sfondo nello stato normale")]
        public Color NormalBackColor { get; set; }
        /// <summary>
        /// Colore del testo nello stato normale
        /// </summary>
        [Description("Colore del testo nello stato normale")]
        public Color NormalForeColor { get; set; }
        /// <summary>
        /// Colore di sfondo nello stato disabilitato
        /// </summary>
        [Description("Colore di sfondo nello stato disabilitato")]
        public Color DisabledBackColor { get; set; }
        /// <summary>
        /// Colore del testo nello stato disabilitato
        /// </summary>
        [Description("Colore del testo nello stato disabilitato")]
        public Color DisabledForeColor { get; set; }


        /// <summary>
        /// Hides Control.Enabled. The control stays enabled for Windows and only becomes read-only
        /// and leaves the tab order. Code using a Control reference still reaches the base
        /// property.
        /// </summary>
        public new bool Enabled
        {
            get { return _isEnabled; }
            set
            {
                if (value)
                {
                    BackColor = (_isValid) ? NormalBackColor : ErrorBackColor;
                    ForeColor = (_isValid) ? NormalForeColor : ErrorForeColor;
                }
                else
                {
                    BackColor = DisabledBackColor;
                    ForeColor = DisabledForeColor;
                    ttpDetail.Hide(this);
                }
                ReadOnly = !value;
                TabStop = value;

                // Raised before _isEnabled changes, so handlers reading Enabled still see the old
                // value.
                if (EnabledChanged != null) EnabledChanged(this, new EventArgs());

                _isEnabled = value;

                // Dopo aver cambiato lo stato di Enable controllo se si può ritenere valido oppure no
                if (value) Check(true);
                else
                    _isValid = true;
            }
        }

        /// <summary>
        /// Protected so a derived class can flip it before calling the base methods.
        /// </summary>
        protected bool _isValid = true;
        private readonly ToolTip ttpDetail;


        private bool _isEnabled = true;


        #endregion

        #region costruttore
        /// <summary>
        /// ValidSet starts as an empty pattern, which matches any text, so every input is valid
        /// until a pattern is set.
        /// </summary>
        public TextBoxWithRules()
        {
            // Punto di validazione
            ValidSet = "";
            ttpDetail = new ToolTip
            {
                AutoPopDelay = 2000,
                InitialDelay = 1000,
                ReshowDelay = 500
            };

            //  Colori predefiniti
            NormalBackColor = Consts.DEFAULT_CONTROL_BACK_COLOR;
            NormalForeColor = Consts.DEFAULT_CONTROL_FORE_COLOR;
            DisabledBackColor = Consts.DEFAULT_CONTROL_BACK_COLOR_WHEN_DISABLED;
            DisabledForeColor = Consts.DEFAULT_CONTROL_FORE_COLOR_WHEN_DISABLED;
            ErrorBackColor = Consts.DEFAULT_CONTROL_BACK_COLOR_WHEN_ERROR_OCCURS;
            ErrorForeColor = Consts.DEFAULT_CONTROL_FORE_COLOR_WHEN_ERROR_OCCURS;

            _checkActive = true;
            Reversed = false;

            // Runs after the defaults, so values stored by the designer replace them. It also
            // hooks TextChanged to validation.
            InitializeComponent();
        }
        #endregion

        #region metodi
        private void TextBoxRestricted_Validate(object sender, EventArgs e)
        {
            Check(false);
        }

        private void TextBoxWithRules_Layout(object sender, LayoutEventArgs e)
        {
            TextBoxRestricted_Validate(this, null);
        }

        private void TextBoxWithRules_Leave(object sender, EventArgs e)
        {
            ttpDetail.Hide(this);
        }

        /// <summary>
        /// Permette di forzare una condizione di validità
        /// </summary>
        public void ForceValidationResult(bool valid)
        {
            // Holds only until the next Check, for example the next text change.
            if(valid) SayOK();
            else SayError(false);
        }

        /// <summary>
        /// true per disabilitare completamente la notifica di errore
        /// </summary>
        public void Check(bool lightmode = false)
        {
            // Text is valid when the control is disabled, checking is off, empty text is allowed
            // and present, or the pattern result differs from Reversed. IsMatch finds a match
            // anywhere in the text, so rules on the whole text need ^ and $. For example, with
            // "^[0-9]+$", "12" is valid and "1a" is not; with Reversed set, the opposite holds.
            // ValidSet must be a non-null, valid pattern, or IsMatch throws.
            if (!_isEnabled || 
                    (!_checkActive) || 
                    (_allowEmpty && (Text == string.Empty)) ||
                    (!Reversed == Regex.IsMatch(Text, ValidSet, RegexOptions.None)))
                SayOK();
            else
                SayError(lightmode);
        }



        protected virtual void SayError(bool lightmode)
        {
            // Acts only on a change from valid to invalid, so the tooltip appears once per error
            // and not on every keystroke.
            if (_isValid)
            {
                _isValid = false;

                BackColor = ErrorBackColor;
                ForeColor = ErrorForeColor;

                // Shown at the right edge of the box for 5000 ms.
                if (!lightmode)
                    ttpDetail.Show(MessageError, this, Width, 0, 5000);
            }
        }

        /// <summary>
        /// Acts only on a change from invalid to valid.
        /// </summary>
        protected virtual void SayOK()
        {
            if (!_isValid)
            {
                _isValid = true;

                BackColor = NormalBackColor;
                ForeColor = NormalForeColor;
                ttpDetail.Hide(this);
            }
        }

        #endregion
    }
}
