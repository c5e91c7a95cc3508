using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace Program.Tests
{
    public class StringResourcesTests
    {
        // Keys the code looks up as storyboards or brushes; they live in the windows' own resources.
        static readonly string[] NotStrings = { "BrowserScanhide", "BrowserScanopen", "CloseSidemenu", "ColorfulGray", "OpenSidemenu", "Optimizehide", "Optimizeopen", "Scanhide", "Scanopen", "opensideNoti", "opensidemenu", "optimizeblue", "scanback", "tehide", "teopen" };

        [Fact]
        public void AllEightDictionariesHoldEveryLookedUpKeyWithText()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Program.sln"))) root = Path.GetDirectoryName(root)!;
            string src = Path.Combine(root, "001_zenteVo", "src");
            // Only string literals passed to Resources[...], FindResource(...) or as the second
            // argument of SetResourceReference are collected. Keys built at run time are not seen.
            var looked = Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), "(?:Resources\\[|FindResource\\(|SetResourceReference\\([^,]+,)\\s*\"([^\"]+)\"\\s*[\\])]").Select(m => m.Groups[1].Value))
                .Where(k => !NotStrings.Contains(k) && !Regex.IsMatch(k, "(Storyboard|StoryBoard|Animation)$")).ToHashSet();
            // This keeps the scan honest: if the regex stopped matching, the set would be empty
            // and the Except check below would pass on nothing.
            Assert.Contains("lblresulttext", looked);
            XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
            string[]? first = null;
            foreach (string culture in new[] { "en-GB", "zh-CN", "ru-RU", "es-ES", "fr-FR", "ja-JP", "ar-AE", "de-DE" })
            {
                var entries = XDocument.Load(Path.Combine(src, "Resources", "StringResources." + culture + ".xaml")).Root!.Elements().ToList();
                Assert.All(entries, e => Assert.False(string.IsNullOrWhiteSpace(e.Value), culture + " " + e.Attribute(x + "Key")?.Value));
                string[] keys = entries.Select(e => (string)e.Attribute(x + "Key")!).OrderBy(k => k, StringComparer.Ordinal).ToArray();
                // The first culture is compared with itself, and each later one must match the one
                // before, so all eight dictionaries end up with exactly the same ordinal-sorted
                // key set.
                Assert.Equal(first ?? keys, keys);
                first = keys;
                Assert.Empty(looked.Except(keys));
            }
        }
    }
}
