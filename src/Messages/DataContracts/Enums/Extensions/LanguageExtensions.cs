/*
 * Converts between the settings file's language groups and the engine's ProgrammingLanguages
 * flags, and tells which engines a set of flags calls for. Groups become flags through one table,
 * ORed together. Flags become groups through a second table, one group per set flag, with VB alone
 * handled apart. The round trip loses detail: CSHARP_PORTABLE and Jsa both become JsaDotNet and
 * come back as Jsa, while EcmaScript and JavaScriptTypeScript come back as JavaScript.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using Messages.DataContracts.PmTaint;

namespace Messages.DataContracts.Enums.Extensions
{
    public static class LanguageExtensions
    {
        /// <summary>
        /// The engine's languages of each language group of the settings file.
        /// </summary>
        private static readonly Dictionary<LegacyProgrammingLanguageGroup, ProgrammingLanguages> _groupLanguages = new()
        {
            { LegacyProgrammingLanguageGroup.None, ProgrammingLanguages.None },
            { LegacyProgrammingLanguageGroup.CSHARP_PORTABLE, ProgrammingLanguages.JsaDotNet },
            { LegacyProgrammingLanguageGroup.CSHARP_WINDOWS, ProgrammingLanguages.CSharp },
            { LegacyProgrammingLanguageGroup.Jsa, ProgrammingLanguages.JsaDotNet },
            { LegacyProgrammingLanguageGroup.NetCsharpVB, ProgrammingLanguages.CSharp | ProgrammingLanguages.VbNet },
            { LegacyProgrammingLanguageGroup.VisualBasic, ProgrammingLanguages.VbNet },
            { LegacyProgrammingLanguageGroup.JavaScript, ProgrammingLanguages.JavaScript },
            { LegacyProgrammingLanguageGroup.EcmaScript, ProgrammingLanguages.JavaScript },
            { LegacyProgrammingLanguageGroup.JavaScriptTypeScript, ProgrammingLanguages.JavaScript },
            { LegacyProgrammingLanguageGroup.Java, ProgrammingLanguages.Java },
            { LegacyProgrammingLanguageGroup.Go, ProgrammingLanguages.Go },
            { LegacyProgrammingLanguageGroup.Php, ProgrammingLanguages.Php },
            { LegacyProgrammingLanguageGroup.Python, ProgrammingLanguages.Python },
            { LegacyProgrammingLanguageGroup.Ruby, ProgrammingLanguages.Ruby },
            { LegacyProgrammingLanguageGroup.LongTail, ProgrammingLanguages.PYGREP }
        };

        /// <summary>
        /// The group written back for each engine language: C# goes to the combined C#/VB group,
        /// which also covers VB.
        /// </summary>
        private static readonly (ProgrammingLanguages Language, LegacyProgrammingLanguageGroup Group)[] _languageGroups =
        {
            (ProgrammingLanguages.CSharp, LegacyProgrammingLanguageGroup.NetCsharpVB),
            (ProgrammingLanguages.JsaDotNet, LegacyProgrammingLanguageGroup.Jsa),
            (ProgrammingLanguages.JavaScript, LegacyProgrammingLanguageGroup.JavaScript),
            (ProgrammingLanguages.Java, LegacyProgrammingLanguageGroup.Java),
            (ProgrammingLanguages.Go, LegacyProgrammingLanguageGroup.Go),
            (ProgrammingLanguages.Php, LegacyProgrammingLanguageGroup.Php),
            (ProgrammingLanguages.Python, LegacyProgrammingLanguageGroup.Python),
            (ProgrammingLanguages.Ruby, LegacyProgrammingLanguageGroup.Ruby),
            (ProgrammingLanguages.PYGREP, LegacyProgrammingLanguageGroup.LongTail)
        };

        /// <summary>
        /// Languages the pm/taint engine analyses; JavaScript has its own taint switch and pygrep
        /// only matches patterns.
        /// </summary>
        private const ProgrammingLanguages PmTaintLanguages = ProgrammingLanguages.CSharp | ProgrammingLanguages.VbNet |
            ProgrammingLanguages.JsaDotNet | ProgrammingLanguages.Java | ProgrammingLanguages.Go | ProgrammingLanguages.Php |
            ProgrammingLanguages.Python | ProgrammingLanguages.Ruby;

        /// <summary>
        /// ORs the languages of each group into the result, starting from None. A null sequence
        /// gives None. A group missing from the table adds nothing, since GetValueOrDefault gives
        /// the enum's zero value. Example: VisualBasic and Java give VbNet | Java.
        /// </summary>
        public static ProgrammingLanguages ToProgrammingLanguages(this IEnumerable<LegacyProgrammingLanguageGroup> groups) =>
            (groups ?? Enumerable.Empty<LegacyProgrammingLanguageGroup>())
                .Aggregate(ProgrammingLanguages.None, (current, group) => current | _groupLanguages.GetValueOrDefault(group));

        /// <summary>
        /// Yields lazily in table order, so each enumeration walks the table again. Example: CSharp
        /// | VbNet yields only NetCsharpVB, and JsaDotNet | Go yields Jsa, then Go.
        /// </summary>
        public static IEnumerable<LegacyProgrammingLanguageGroup> ToLegacyProgrammingLanguageGroups(this ProgrammingLanguages languages)
        {
            foreach (var (language, group) in _languageGroups)
            {
                // HasFlag is true only when every bit of the table entry is set in languages.
                if (languages.HasFlag(language))
                {
                    yield return group;
                }
            }

            // VB alone has a group of its own; with C# it is in the combined group.
            if (languages.HasFlag(ProgrammingLanguages.VbNet) && !languages.HasFlag(ProgrammingLanguages.CSharp))
            {
                // Example: VbNet | Java yields Java from the table, then VisualBasic here, because
                // C# is not set.
                yield return LegacyProgrammingLanguageGroup.VisualBasic;
            }
        }

        /// <summary>
        /// The mask leaves out JavaScript and PYGREP, so only the other languages count toward the
        /// pm/taint engine.
        /// </summary>
        public static bool HasPmTaintLanguage(this ProgrammingLanguages languages) => (languages & PmTaintLanguages) != ProgrammingLanguages.None;

        /// <summary>
        /// True when C# or VB is set, which covers the languages of the CSHARP_WINDOWS, VisualBasic
        /// and NetCsharpVB groups.
        /// </summary>
        public static bool HasWindowsDotNetLanguage(this ProgrammingLanguages languages) =>
            (languages & (ProgrammingLanguages.CSharp | ProgrammingLanguages.VbNet)) != ProgrammingLanguages.None;

        /// <summary>
        /// JsaDotNet comes from the CSHARP_PORTABLE and Jsa groups.
        /// </summary>
        public static bool HasJsaDotNetLanguage(this ProgrammingLanguages languages) => languages.HasFlag(ProgrammingLanguages.JsaDotNet);

        /// <summary>
        /// Wraps the group in a one-element array to reuse the group-to-flags map. The result is
        /// true for None, JavaScript, EcmaScript, JavaScriptTypeScript, LongTail and any group
        /// missing from the table.
        /// </summary>
        public static bool IsNonTaintLanguage(LegacyProgrammingLanguageGroup group) => !new[] { group }.ToProgrammingLanguages().HasPmTaintLanguage();
    }
}
