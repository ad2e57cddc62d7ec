using Messages.DataContracts;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using License.Common;
using System;
using System.Threading.Tasks;

namespace License
{
    /// <summary>
    /// Licensing service.
    /// </summary>
    public interface ILicenseService
    {
        /// <summary>
        /// License changed event.
        /// </summary>
        event EventHandler<DateExpiredResult> LicenseChanged;

        /// <summary>
        /// License error event.
        /// </summary>
        event EventHandler<Exception> LicenseError;

        /// <summary>
        /// Returns true if key validation success.
        /// </summary>
        /// <returns>True if key is valid; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        bool IsValid();

        /// <summary>
        /// Returns true if user can update key.
        /// </summary>
        /// <returns>True if user can upgrade key; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        bool CanUpdateKeys();

        /// <summary>
        /// Generate fingerprint.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        Task<string> GenerateFingerprintAsync();

        /// <summary>
        /// Returns certificate.
        /// </summary>
        /// <returns>Certificate.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        X509Certificate2 GetCertificate();

        /// <summary>
        /// Updates license key.
        /// </summary>
        /// <returns>True if operation is completed; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        Task<bool> UpdateLicenseKeyAsync(string fileName);

        /// <summary>
        /// Refresh license key
        /// </summary>
        Task RefreshAsync();

        /// <summary>
        /// Returns dongle serial number.
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        string DongleSN();

        /// <summary>
        /// Returns license date.
        /// </summary>
        /// <returns>License date.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        DateExpiredResult GetLicenses();

        /// <summary>
        /// Returns language list.
        /// </summary>
        /// <returns>Language list.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        IReadOnlyCollection<ProgrammingLanguage> GetProgrammingLanguagesLimitedTo();

        /// <summary>
        /// Returns Projects count.
        /// </summary>
        /// <returns>Projects count.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        int GetCountOfProjectsLimitation();

        /// <summary>
        /// Returns Get Use Projects Limitation.
        /// </summary>
        /// <returns>True if projects limitation is used; otherwise, false.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        bool GetUseProjectsLimitation();

        /// <summary>
        /// Is Used Black Box disabled
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        bool IsBlackBoxDisabled();

        /// <summary>
        /// Returns Bclic Circuit.
        /// </summary>
        /// <returns>Bclic Circuit.</returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        string GetCircuit();

        /// <summary>
        /// Check whether the language is in the license.
        /// </summary>
        /// <param name="language"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        bool ContainsLanguage(ProgrammingLanguage language);
    }
}
