/*
 * Internal immutable value struct holding license fields together with a label and a current date.
 * The constructor stores its arguments as given, except that a null language list becomes an empty
 * one; unlike DateExpiredResult, it does not adjust the projects flag. BadKey is a ready-made
 * instance for an unusable key, and equality and hashing cover all eleven fields.
 */
using AI.Common;
using HashCode = AI.Common.HashCode;
using Messages.DataContracts;
using System;
using System.Collections.Generic;
using Utilities.Common.Extensions;

namespace License.Common
{
    internal struct LicenseData : IEquatable<LicenseData>
    {
        public readonly string Circuit;

        public readonly string Label;

        public readonly string LicenseNumber;

        public readonly string KeyNumber;

        /// <summary>
        /// This date is part of equality, so two instances that differ only in when they were built
        /// are not equal.
        /// </summary>
        public readonly DateTime CurrentDate;
        public readonly DateTime EndDate;
        public readonly DateTime StartDate;
        public readonly bool UseProjectsLimitation;
        public readonly bool IsBlackBoxDisabled;
        /// <summary>
        /// Declared before BadKey so that static initialization, which runs in textual order, has
        /// built it by the time BadKey is created.
        /// </summary>
        private static readonly ProgrammingLanguage[] BadKeyLanguages = new ProgrammingLanguage[] { ProgrammingLanguage.Frozen };
        public readonly IReadOnlyCollection<ProgrammingLanguage> LimitedToProgrammingLanguages;
        public readonly int ProjectsCount;

        /// <summary>
        /// CurrentDate is captured once, when the type is initialized, and ProjectsCount takes the
        /// default 0. The field is not readonly, so it can be reassigned.
        /// </summary>
        public static LicenseData BadKey = new LicenseData(
            label: "BadKey",
            startDate: DateTime.MinValue,
            endDate: DateTime.MinValue,
            currentDate: DateTime.UtcNow,
            licenseNumber: string.Empty,
            keyNumber: string.Empty,
            circuit: "default",
            useProjectsLimitation: false,
            limitLanguages: BadKeyLanguages,
            isBlackBoxDisabled: true);

        public LicenseData(
            string label,
            DateTime startDate,
            DateTime endDate,
            DateTime currentDate,
            string licenseNumber,
            string keyNumber,
            string circuit,
            bool useProjectsLimitation,
            IReadOnlyCollection<ProgrammingLanguage> limitLanguages,
            bool isBlackBoxDisabled,
            int availableProjectsCount = 0)
        {
            this.CurrentDate = currentDate;
            this.Label = label;
            this.StartDate = startDate;
            this.EndDate = endDate;
            this.LicenseNumber = licenseNumber;
            this.KeyNumber = keyNumber;
            this.Circuit = circuit;
            this.UseProjectsLimitation = useProjectsLimitation;
            // A null list becomes an empty array; otherwise the caller's collection reference is
            // stored as given.
            this.LimitedToProgrammingLanguages = limitLanguages ?? Array.Empty<ProgrammingLanguage>();
            this.IsBlackBoxDisabled = isBlackBoxDisabled;
            // Holds 0 when availableProjectsCount is omitted.
            this.ProjectsCount = availableProjectsCount;
        }

        public static bool operator ==(LicenseData a, LicenseData b) => a.Equals(b);

        public static bool operator !=(LicenseData a, LicenseData b) => !(a == b);

        public override bool Equals(object obj) => obj is LicenseData licenseData && this.Equals(licenseData);

        public bool Equals(LicenseData other)
        {
            // Ordinal string checks come first, then dates, flags, the language sequence and the
            // count; && stops at the first mismatch.
            return
                this.Circuit.OrdinalEquals(other.Circuit) &&
                this.Label.OrdinalEquals(other.Label) && 
                this.LicenseNumber.OrdinalEquals(other.LicenseNumber) &&
                this.KeyNumber.OrdinalEquals(other.KeyNumber) &&
                this.CurrentDate == other.CurrentDate &&
                this.EndDate == other.EndDate &&
                this.StartDate == other.StartDate &&
                this.UseProjectsLimitation == other.UseProjectsLimitation &&
                this.IsBlackBoxDisabled == other.IsBlackBoxDisabled &&
                this.LimitedToProgrammingLanguages.SafeSequenceEqual(other.LimitedToProgrammingLanguages) &&
                this.ProjectsCount == other.ProjectsCount;
        }

        public override int GetHashCode()
        {
            // Covers the same eleven fields as Equals with its own seed, so keep both lists in
            // step.
            return new HashCode(-192679289)
                .AddText(this.Circuit)
                .AddText(this.Label)
                .AddText(this.LicenseNumber)
                .AddText(this.KeyNumber)
                .Add(this.CurrentDate.GetHashCode())
                .Add(this.EndDate.GetHashCode())
                .Add(this.StartDate.GetHashCode())
                .Add(this.UseProjectsLimitation)
                .Add(this.IsBlackBoxDisabled)
                .AddEnumerable(this.LimitedToProgrammingLanguages)
                .Add(this.ProjectsCount);
        }
    }
}
