/*
 * Parses one phone number string, reading numbers without an international prefix as Italian, and
 * exposes it in several formats along with its line type and English geographic description. Every
 * instance shares the library singletons in PhoneNumber_statics for formatting, type lookup and
 * geocoding. The constructor sets a private validity flag that each getter checks first. When the
 * flag is false, the getters return empty text, the raw input or "Unknown" instead of calling the
 * library. IsValid also accepts a number the caller marked as forced.
 */
using System;

namespace EvdeRex.PhoneNumberValidator
{
    public static class PhoneNumber_statics
    {
        public static PhoneNumbers.PhoneNumberOfflineGeocoder Geocoder = PhoneNumbers.PhoneNumberOfflineGeocoder.GetInstance();
        public static PhoneNumbers.PhoneNumberUtil Phonenumberutil = PhoneNumbers.PhoneNumberUtil.GetInstance();
    }

    public class PhoneNumberData
    {
        // Some handy information
        private PhoneNumbers.PhoneNumber _formattedNumber;
        private string _insertedNumber;
        /// <summary>
        /// True only when parsing succeeded and the library judged the result a valid number with a
        /// country code. Every output getter branches on this flag, not on IsValid.
        /// </summary>
        private bool _isReallyAValidNumber;

        public bool IsValid
        {
            get
            {
                // A forced number passes this check, but the formatting getters below still take
                // their invalid-input branches for it.
                return _isReallyAValidNumber || IsForced;
            }
        }

        public bool IsForced
        {
            get;
            set;
        }

        public string LocalNumber
        {
            get
            {
                if (_isReallyAValidNumber)
                {
                    // The number's NationalNumber value is converted to text, so the result has no
                    // country code, plus sign or spacing.
                    return Convert.ToString(_formattedNumber.NationalNumber);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string CountryCode
        {
            get
            {
                if (_isReallyAValidNumber)
                {
                    return Convert.ToString(_formattedNumber.CountryCode);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        public string FullNumber_withPlus
        {
            get
            {
                if (_isReallyAValidNumber)
                {
                    // E164 is the compact international form: a plus sign, the country code and
                    // the national digits, with no spaces.
                    return PhoneNumber_statics.Phonenumberutil.Format(_formattedNumber, PhoneNumbers.PhoneNumberFormat.E164);
                }
                else
                {
                    return _insertedNumber;
                }
            }
        }

        public string FullNumber_with00
        {
            get
            {
                if (_isReallyAValidNumber)
                {
                    // The plus sign of the E164 text is replaced by the 00 dialing prefix, so
                    // "+390612345678" becomes "00390612345678".
                    return PhoneNumber_statics.Phonenumberutil.Format(_formattedNumber, PhoneNumbers.PhoneNumberFormat.E164).Replace("+", "00");
                }
                else
                {
                    return _insertedNumber;
                }
            }
        }

        public string FullNumber_international_and_country
        {
            get
            {
                if (_isReallyAValidNumber)
                {
                    // The INTERNATIONAL format is spaced, and the geocoder description is appended
                    // in parentheses.
                    return PhoneNumber_statics.Phonenumberutil.Format(_formattedNumber, PhoneNumbers.PhoneNumberFormat.INTERNATIONAL) + " (" + NameDescription + ")";
                }
                else
                {
                    return _insertedNumber + " (Unknown)";
                }
            }
        }

        public string LineType
        {
            get
            {
                if (_isReallyAValidNumber)
                {
                    // Any library type without its own case, including unknown numbers, falls to
                    // "Unknown" through the default branch.
                    switch (PhoneNumber_statics.Phonenumberutil.GetNumberType(_formattedNumber))
                    {
                        case PhoneNumbers.PhoneNumberType.FIXED_LINE:
                            return "Fixed line";

                        case PhoneNumbers.PhoneNumberType.FIXED_LINE_OR_MOBILE:
                            return "Fixed line or mobile";

                        case PhoneNumbers.PhoneNumberType.MOBILE:
                            return "Mobile";

                        case PhoneNumbers.PhoneNumberType.PAGER:
                            return "Pager";

                        case PhoneNumbers.PhoneNumberType.PERSONAL_NUMBER:
                            return "Personal number";

                        case PhoneNumbers.PhoneNumberType.PREMIUM_RATE:
                            return "Premium rate";

                        case PhoneNumbers.PhoneNumberType.SHARED_COST:
                            return "Shared cost";

                        case PhoneNumbers.PhoneNumberType.TOLL_FREE:
                            return "Toll free";

                        case PhoneNumbers.PhoneNumberType.UAN:
                            return "UAN";

                        case PhoneNumbers.PhoneNumberType.VOICEMAIL:
                            return "Voicemail";

                        case PhoneNumbers.PhoneNumberType.VOIP:
                            return "VoIP";

                        default:
                            return "Unknown";
                    }
                }
                else
                {
                    return "Unknown";
                }
            }
        }

        public string NameDescription
        {
            get
            {
                if (_isReallyAValidNumber)
                {
                    // Looks up an English region description for the parsed number from the shared
                    // offline geocoder.
                    return PhoneNumber_statics.Geocoder.GetDescriptionForNumber(_formattedNumber, PhoneNumbers.Locale.English);
                }
                else
                {
                    return "Unknown";
                }
            }
        }

        public PhoneNumberData(string number, bool forced = false)
        {
            try
            {
                // Stored before Parse runs, so the fallback getters still have the raw input if
                // Parse throws.
                _insertedNumber = number;
                // "IT" is the default region: input without a leading plus or country code is read
                // as an Italian number.
                _formattedNumber = PhoneNumber_statics.Phonenumberutil.Parse(number, "IT");
                _isReallyAValidNumber = PhoneNumber_statics.Phonenumberutil.IsValidNumber(_formattedNumber) && _formattedNumber.HasCountryCode;
                // On this path the forced argument is ignored, so a number that parses but fails
                // validation is never forced.
                IsForced = false;
            }
            catch
            {
                _isReallyAValidNumber = false;
                _formattedNumber = new PhoneNumbers.PhoneNumber();
                // The forced argument takes effect only here, when Parse throws on the input.
                IsForced = forced;
            }
        }
    }
}
