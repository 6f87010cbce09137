/*
 * Recognises three known device code prefixes inside a name and decodes fifteen-character codes
 * into a display name and a version. IsIt trims a matching name so that it begins at the prefix,
 * which is the form GetFullName and GetVersion expect, since both test StartsWith and an exact
 * length of 15. GetVersion decodes only ET-IG5 codes and falls back to 1.0 otherwise.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace EvdeRex.TalribexRepository
{
    public static class TalribexRepository
    {

        /// <summary>
        /// The length test applies to the untrimmed name, so the trimmed result can be shorter than
        /// 15 and later decode to nothing. Prefixes are tried in the order written, so the first
        /// one found in that order wins.
        /// </summary>
        public static bool IsIt( ref string name)
        {
            if ( name.Contains( @"ET-IG5")
                && name.Length >= 15 )
            {
                name = name.Substring( name.IndexOf(@"ET-IG5"));
                return true;
            }
            else if ( name.Contains( @"ET-IU1")
                     && name.Length >= 15 )
            {
                name = name.Substring( name.IndexOf(@"ET-IU1"));
                return true;
            }
            else if ( name.Contains( @"RO-IG5")
                     && name.Length >= 15 )
            {
                name = name.Substring( name.IndexOf(@"RO-IG5"));
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Characters 6, 7–8 and 9–10 form the version, and the rest is ignored; for example
        /// "ET-IG5102030XYZ" gives "Talribex GSM500.net§Ver. 1.02.03".
        /// </summary>
        public static string GetFullName(string name)
        {
            if ( name.StartsWith( @"ET-IG5")
                && name.Length == 15 )
            {
                return string.Format( "Talribex GSM500.net§Ver. {0}.{1}.{2}", name.Substring(6,1), name.Substring(7,2), name.Substring(9,2));
            }
            else if ( name.StartsWith( @"ET-IU1")
                     && name.Length == 15 )
            {
                return string.Format( "Talribex 3G.next§Ver. {0}.{1}.{2}", name.Substring(6,1), name.Substring(7,2), name.Substring(9,2));
            }
            else if ( name.StartsWith( @"RO-IG5")
                     && name.Length == 15 )
            {
                return string.Format( "VALTATRO GSM500.VnD§Ver. {0}.{1}.{2}", name.Substring(6,1), name.Substring(7,2), name.Substring(9,2));
            }
            else
                return string.Empty;
        }
        public static Version GetVersion(string name)
        {
            // A non-numeric version part makes Convert throw; the catch sends that case to the 1.0
            // fallback.
            try
            {
                if ( name.StartsWith( @"ET-IG5")
                    && name.Length == 15 )
                {
                    return new Version(Convert.ToInt32(name.Substring(6,1)), Convert.ToInt32(name.Substring(7,2)), Convert.ToInt32(name.Substring(9,2)));
                }
            }
            catch {}
            return new Version(1,0);
        }
        
        /// <summary>
        /// Vrne možne niize za poznano specifično šifro produkta strojne opreme in iz firmware.
        /// </summary>
        public static List<Tuple<string,string>> GetTalribexDeviceCodesList(Enum_Customer filter = (Enum_Customer)255)
        {
            var ret = new List<Tuple<string, string>>();
            // The default of 255 sets every flag, so both groups are listed; a filter of 0 returns
            // an empty list.
            if (filter.HasFlag(Enum_Customer.TALRIBEX))
            {
                ret.Add(new Tuple<string, string>("Talribex GSM 500.net", "ET-IG5"));
                ret.Add(new Tuple<string, string>("Talribex 3G.next", "ET-IU1"));
            }
            if (filter.HasFlag(Enum_Customer.VALTATRO))
            {
                ret.Add(new Tuple<string, string>("VALTATRO GSM500.VnD", "RO-IG5"));
            }

            return ret;
        }

        /// <summary>
        /// The values are distinct bits, so customers can be combined with OR.
        /// </summary>
        [Flags]
        public enum Enum_Customer
        {
            TALRIBEX = 0x1,
            VALTATRO = 0x2,
        }
    }
}
