/*
 * Scans the program's C# sources as plain text to check their resource keys. Every literal key
 * passed to NameText must resolve to a text, and within a file the texts added to each command
 * combo box must all differ.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Patroller2.Tests
{
    public class TextTests
    {
        /// <summary>The program's source files (src/Phone is a copy that is not built).</summary>
        private static IEnumerable<string> Sources()
        {
            // Walks up from the test's exe folder to the first folder that contains src.
            DirectoryInfo dir = new DirectoryInfo(Device.ExeFolder);
            while (!Directory.Exists(Path.Combine(dir.FullName, "src")))
                dir = dir.Parent;
            string src = Path.Combine(dir.FullName, "src");
            return Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                .Where(f => !f.StartsWith(Path.Combine(src, "Phone")));
        }

        [Fact]
        public void EveryKeyTheCodeAsksFor_HasAText()
        {
            List<string> missing = new List<string>();
            // Only literal keys written as NameText("...") are matched; keys built at run time are
            // not checked.
            foreach (string file in Sources())
                foreach (Match m in Regex.Matches(File.ReadAllText(file), "NameText\\(\"([^\"]+)\"\\)"))
                    if (string.IsNullOrEmpty(CResourceHandler.Instance.NameText(m.Groups[1].Value)))
                        missing.Add(Path.GetFileName(file) + ": " + m.Groups[1].Value);
            Assert.Empty(missing);
        }

        [Fact]
        public void EachCommandComboBox_HasDistinctEntries()
        {
            int combosChecked = 0;
            foreach (string file in Sources())
            {
                // Groups the Add calls by combo name (cb...Commands or cb...Cmds) within each
                // file; group 3 holds the resource key.
                var combos = Regex.Matches(File.ReadAllText(file), "(cb\\w*(Commands|Cmds))\\.Items\\.Add\\(CResourceHandler\\.Instance\\.NameText\\(\"([^\"]+)\"\\)\\)")
                    .Cast<Match>().GroupBy(m => m.Groups[1].Value);
                foreach (var combo in combos)
                {
                    List<string> texts = combo.Select(m => CResourceHandler.Instance.NameText(m.Groups[3].Value)).ToList();
                    Assert.True(texts.Count == texts.Distinct().Count(), Path.GetFileName(file) + " " + combo.Key + ": " + string.Join(" | ", texts));
                    combosChecked++;
                }
            }
            // At least four combos must match, so a pattern that stops matching fails the test
            // rather than passing with nothing checked.
            Assert.True(combosChecked >= 4);
        }
    }
}
