/*
 * Moves projects whose Language equals the requested one ahead of the rest, and orders the
 * matching ones among themselves by name.
 */
using Messages.DataContracts;
using AI.Enterprise.Contracts.Model.Project;
using Messages.DataContracts.PmTaint;
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Comparers
{
    public class LanguageComparer: BaseComparer, IComparer<ProjectWithBaseSourceInfoModel>
    {
        private readonly ProgrammingLanguage? _language;
        public LanguageComparer(ProgrammingLanguage? language)
        {
            _language = language;
        }

        public new int Compare(ProjectWithBaseSourceInfoModel x, ProjectWithBaseSourceInfoModel y)
        {
            // A null language switches this criterion off, so every pair counts as equal here.
            if (_language == null ) { return 0; }

            // A null project yields a null Language, so it never matches a non-null language.
            bool xComparingResult = x?.Language == _language;
            bool yComparingResult = y?.Language == _language;
            
            return CompareInternal(x, y, xComparingResult, yComparingResult);
        }
    }
}
