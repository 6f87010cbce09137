using System.Drawing;
using System.Windows.Forms;
using EvdeRex.ClientApp.International;
using EvdeRex.Core;
using EvdeRex.PhoneNumberValidator;
using QRCoder;

namespace EvdeRex.ClientApp
{
    /// <summary>
    /// Shows the configuration SMS for a remote device: the relay server address and data port,
    /// as text and as an SMSTO QR code to scan with a phone.
    /// </summary>
    public class SMSConfigurator : Form
    {
        internal readonly Label label_number = new Label();
        internal readonly TextBox tb_sms = new TextBox { ReadOnly = true, Multiline = true };
        internal readonly PictureBox pict_qrcode = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BorderStyle = BorderStyle.FixedSingle };
        internal readonly Label label_help = new Label();

        /// <summary>
        /// The warning for the number, or null when it is a valid mobile number.
        /// </summary>
        internal string Warning { get; private set; }

        public SMSConfigurator(string number)
        {
            Text = Application.ProductName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 400);
            label_number.Bounds = new Rectangle(12, 12, 396, 20);
            tb_sms.Bounds = new Rectangle(12, 38, 396, 40);
            pict_qrcode.Bounds = new Rectangle(110, 86, 200, 200);
            label_help.Bounds = new Rectangle(12, 294, 396, 96);
            Controls.AddRange(new Control[] { label_number, tb_sms, pict_qrcode, label_help });

            var phone = new PhoneNumberData(number);
            // Checks run in order, and only the first failure becomes the warning: invalid number,
            // then no "+" or "00" prefix, then a line type that is not mobile.
            if (!phone.IsValid)
                Warning = Strings.WARN_SMSWRONGNUMBER;
            else if (!number.StartsWith("+") && !number.StartsWith("00"))
                Warning = Strings.WARN_SMSWRONGCOUNTRYCODE;
            else if (phone.LineType != "Mobile" && phone.LineType != "Fixed line or mobile")
                Warning = Strings.WARN_PROBABLEWRONGNUMBER;

            label_number.Text = phone.FullNumber_international_and_country;
            // The SMS body is the server URI, a colon and the data port as stored in the settings.
            tb_sms.Text = string.Format("{0}:{1}",
                GeneralSettings.GetVal<string>(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_URI),
                GeneralSettings.GetVal_int(GeneralSettings.Enum_EvdeRex_settings.CLIENT__SERVER_DATA_PORT));
            label_help.Text = Warning ?? Strings.INFO_QRCODEHELPMESSAGE;
            if (Warning != null)
                label_help.ForeColor = Color.Red;
            // A QR code is drawn for any valid number, even with a country code or line-type
            // warning. The payload is "SMSTO:number:body" at ECC level Q, with 4 pixels per module
            // and Zoom scaling.
            if (phone.IsValid)
                using (var generator = new QRCodeGenerator())
                using (var data = generator.CreateQrCode(string.Format("SMSTO:{0}:{1}", phone.FullNumber_withPlus, tb_sms.Text), QRCodeGenerator.ECCLevel.Q))
                using (var code = new QRCode(data))
                    pict_qrcode.Image = code.GetGraphic(4);
        }
    }
}
