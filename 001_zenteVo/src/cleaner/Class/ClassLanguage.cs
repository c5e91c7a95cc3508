using cleaner.Helpers;
using System.Globalization;

namespace cleaner.Class
{
    class ClassLanguage
    {
        /// <summary>
        /// Returns the input re-parsed after formatting it in the culture picked by the stored
        /// "Language" value. Integer ToString for these cultures has no group separators, so a
        /// value such as 1234 comes back as 1234. Any other language code, or any failure, yields
        /// 15 instead.
        /// </summary>
        public static int numberconvert(int num)
        {
            int num1 = 15;
            try
            {
                var stringlanguage = RegistryManager.GetString("Language", null);
                switch (stringlanguage)
                {
                    case "US":
                        var culture = new CultureInfo("en-GB");
                        num1 = int.Parse(num.ToString(culture));
                        break;
                    case "FR":
                        var culture1 = new CultureInfo("fr-FR");
                        num1 = int.Parse(num.ToString(culture1));
                        break;
                    case "ZH":
                        var culture2 = new CultureInfo("zh-CN");
                        num1 = int.Parse(num.ToString(culture2));
                        break;
                    case "RU":
                        var culture3 = new CultureInfo("ru-RU");
                        num1 = int.Parse(num.ToString(culture3));
                        break;
                    case "ES":
                        var culture4 = new CultureInfo("es-ES");
                        num1 = int.Parse(num.ToString(culture4));
                        break;
                    case "JP":
                        var culture5 = new CultureInfo("ja-JP");
                        num1 = int.Parse(num.ToString(culture5));
                        break;
                }
                // Unknown or missing language codes skip every case and fall through here with 15.
                return num1;
            }
            catch
            {
                return num1;
            }
        }
    }
}
