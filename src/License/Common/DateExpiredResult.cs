/*
 * Immutable value struct carrying a license's state: validity, circuit, start and end dates,
 * remaining days, license and key numbers, allowed languages, project limits, black-box flag and
 * LicenseType. The public constructor replaces a null language list and folds the project count
 * into the limitation flag. A private constructor builds the shared NoKey and Expired presets.
 * Equality compares all twelve fields and the hash combines the same twelve, so the two must
 * change together.
 */
using AI.Common;
using HashCode = AI.Common.HashCode;
using Messages.DataContracts;
using System;
using System.Collections.Generic;
using Utilities.Common.Extensions;

namespace License.Common
{
    /// <summary>
    /// DateExpired result
    /// </summary>
    public struct DateExpiredResult : IEquatable<DateExpiredResult>
    {
        public readonly bool IsValid;
        public readonly string Circuit;
        public readonly DateTime EndDate;
        public readonly DateTime StartDate;
        public readonly int RemainingDays;
        public readonly IReadOnlyCollection<ProgrammingLanguage> LimitedToProgrammingLanguages;
        public readonly int AvailableProjects;
        public readonly bool UseProjectslimitation;
        public readonly LicenseType Type;
        public readonly string LicenseNumber;
        public readonly bool IsBlackBoxDisabled;
        public readonly string KeyNumber;

        /// <summary>
        /// Must stay above NoKey and Expired because static initializers run in textual order. If
        /// it were moved below them, it would still be null when they are built, and they would get
        /// an empty list instead of the single Frozen entry.
        /// </summary>
        private static readonly ProgrammingLanguage[] NoKeyLanguages = new ProgrammingLanguage[] { ProgrammingLanguage.Frozen };
        /// <summary>
        /// Both presets share the NoKeyLanguages array and differ only in Type, so NoKey !=
        /// Expired.
        /// </summary>
        public static readonly DateExpiredResult NoKey = new DateExpiredResult(LicenseType.NoKey);
        public static readonly DateExpiredResult Expired = new DateExpiredResult(LicenseType.DateExpired);

        public DateExpiredResult(
            bool isValid,
            string circuit,
            DateTime startDate,
            DateTime endDate,
            int remainingDays,
            string licenseNumber,
            string keyNumber,
            IReadOnlyCollection<ProgrammingLanguage> limitedToProgrammingLanguages,
            bool useProjectslimitation,
            int availableProjects,
            bool isBlackBoxDisabled,
            LicenseType licenseType = LicenseType.Valid)
        {
            this.Type = licenseType;
            this.LicenseNumber = licenseNumber;
            this.KeyNumber = keyNumber;
            this.IsValid = isValid;
            this.Circuit = circuit;
            this.EndDate = endDate;
            this.StartDate = startDate;
            this.RemainingDays = remainingDays;
            // A null list becomes an empty array, so instances built through this constructor
            // never hold a null list.
            this.LimitedToProgrammingLanguages = limitedToProgrammingLanguages ?? Array.Empty<ProgrammingLanguage>();
            // The flag is true only when it is requested and availableProjects is below 9999:
            // (true, 50) gives true and (true, 9999) gives false. AvailableProjects itself is
            // stored unchanged, and & evaluates both sides with the same result as && here.
            this.UseProjectslimitation = availableProjects < 9999 & useProjectslimitation;
            this.IsBlackBoxDisabled = isBlackBoxDisabled;
            this.AvailableProjects = availableProjects;
        }

        // NoKey & Expired 
        private DateExpiredResult(LicenseType type) : this(
            isValid: false,
            circuit: string.Empty,
            startDate: DateTime.MinValue,
            endDate: DateTime.MinValue,
            remainingDays: 0,
            licenseNumber: string.Empty,
            keyNumber: string.Empty,
            limitedToProgrammingLanguages: NoKeyLanguages,
            useProjectslimitation: true,
            availableProjects: 0,
            isBlackBoxDisabled: true,
            licenseType: type)
        {
            // The chained call passes useProjectslimitation true with availableProjects 0, and
            // since 0 < 9999 both presets end up with UseProjectslimitation true.
            this.Type = type;
        }

        public static bool operator ==(DateExpiredResult a, DateExpiredResult b) => a.Equals(b);

        public static bool operator !=(DateExpiredResult a, DateExpiredResult b) => !(a == b);

        /// <summary>
        /// The boxed comparison succeeds only for another DateExpiredResult; any other type or null
        /// gives false.
        /// </summary>
        public override bool Equals(object obj) => obj is DateExpiredResult expiredResult && this.Equals(expiredResult);

        public bool Equals(DateExpiredResult other)
        {
            // Strings are compared through OrdinalEquals and the language list through
            // SafeSequenceEqual, while dates, numbers, flags and Type are compared by value.
            return this.IsValid == other.IsValid
                && this.Circuit.OrdinalEquals(other.Circuit)
                && this.EndDate == other.EndDate
                && this.StartDate == other.StartDate
                && this.RemainingDays == other.RemainingDays
                && this.LimitedToProgrammingLanguages.SafeSequenceEqual(other.LimitedToProgrammingLanguages)
                && this.AvailableProjects == other.AvailableProjects
                && this.UseProjectslimitation == other.UseProjectslimitation
                && this.Type == other.Type
                && this.LicenseNumber.OrdinalEquals(other.LicenseNumber)
                && this.IsBlackBoxDisabled == other.IsBlackBoxDisabled
                && this.KeyNumber.OrdinalEquals(other.KeyNumber);
        }

        public override int GetHashCode()
        {
            // A fixed seed starts the combination. Circuit goes through Add while LicenseNumber
            // and KeyNumber go through AddText, so any new field needs matching entries here and
            // in Equals.
            return new HashCode(-585412582)
                .Add(this.IsValid)
                .Add(this.Circuit)
                .Add(this.EndDate.GetHashCode())
                .Add(this.StartDate.GetHashCode())
                .Add(this.RemainingDays)
                .AddEnumerable(this.LimitedToProgrammingLanguages)
                .Add(this.AvailableProjects)
                .Add(this.UseProjectslimitation)
                .Add(this.Type.GetHashCode())
                .AddText(this.LicenseNumber)
                .Add(this.IsBlackBoxDisabled)
                .AddText(this.KeyNumber);
        }

        public override string ToString()
        {
            // Only the two dates appear, so two unequal results can print the same text.
            return $"Start: {this.StartDate}, End: {this.EndDate}";
        }
    }
}
