/*
 * Returns a number after formatting it with a culture picked from the stored Language setting and
 * parsing it back. The value 15 is the fallback.
 */
using cleaner.Helpers;
using System.Globalization;

namespace cleaner.Class
{
    class ClassLanguage
    {
        public static int numberconvert(int num)
        {
            // 15 comes back when the setting matches none of the six codes, null included, or when
            // creating the culture, formatting or parsing throws.
            int result = 15;
            try
            {
                var language = RegistryManager.GetString("Language", null);
                switch (language)
                {
                    case "US":
                        var britishCulture = new CultureInfo("en-GB");
                        // With no format string an int uses the general format. For example, num
                        // 42 becomes "42" and parses back to 42 under the current culture.
                        result = int.Parse(num.ToString(britishCulture));
                        break;
                    case "FR":
                        var frenchCulture = new CultureInfo("fr-FR");
                        result = int.Parse(num.ToString(frenchCulture));
                        break;
                    case "ZH":
                        var chineseCulture = new CultureInfo("zh-CN");
                        result = int.Parse(num.ToString(chineseCulture));
                        break;
                    case "RU":
                        var russianCulture = new CultureInfo("ru-RU");
                        result = int.Parse(num.ToString(russianCulture));
                        break;
                    case "ES":
                        var spanishCulture = new CultureInfo("es-ES");
                        result = int.Parse(num.ToString(spanishCulture));
                        break;
                    case "JP":
                        var japaneseCulture = new CultureInfo("ja-JP");
                        result = int.Parse(num.ToString(japaneseCulture));
                        break;
                }
                return result;
            }
            catch
            {
                return result;
            }
        }
    }
}
