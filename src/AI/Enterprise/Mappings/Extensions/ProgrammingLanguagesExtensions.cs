using System;
using System.Collections.Generic;
using System.Linq;
using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Mappings.Extensions
{
    public static class ProgrammingLanguagesExtensions
    {
        /// <summary>
        /// Each language set in the flags, one at a time; None gives nothing.
        /// </summary>
        public static IEnumerable<ProgrammingLanguages> GetValues(this ProgrammingLanguages languages) =>
            Enum.GetValues<ProgrammingLanguages>()
                .Where(language => language != ProgrammingLanguages.None && languages.HasFlag(language));
    }
}
