/*
 * Contract for managing certificates. It exposes whether an internal certificate is used, loads
 * certificates, and reports SSL and configuration certificate settings. It also reacts to
 * configuration changes, and checks and reissues the internal certificate against an invalidation
 * interval.
 */
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Configuration.Providers;
using AI.Enterprise.Contracts.ServicesSettings.Certificate;
// ReSharper disable UnusedMemberInSuper.Global

namespace AI.Enterprise.Configuration.Interfaces;

public interface ICertificatesManageService
{
    bool UseInternalCertificate { get; }

    X509Certificate2 LoadCertificateFromStorage();

    X509Certificate2 GetCurrentConfigurationCertificate(bool allowInvalid = false);

    CertificateSettings GetSslCertificateSettings();

    CertificateSettings GetConfigurationCertificateSettings();

    void OnConfigChange(IConfigurator configurator);

    Task CheckAndReissueInternalCertificateAsync(
        System.TimeSpan invalidateInterval,
        CancellationToken cancellationToken
    );
}
