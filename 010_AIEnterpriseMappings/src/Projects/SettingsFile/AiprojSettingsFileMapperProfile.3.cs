using System.Linq.Expressions;
using AI.Domain.ScanSettings.BlackBox;
using AI.Domain.ScanSettings.BlackBox.Enums;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Models.ProjectWizard.ProjectSettingsModelItems;
using AI.Enterprise.Models.Scan.Settings;
using AI.Enterprise.Models.Scan.Settings.BlackBox; 
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects.SettingsFile;

public partial class AiprojSettingsFileMapperProfile : Profile
{
    /// <summary>
    /// Leaves a member of the file out of the map, so that it keeps the value the new file starts
    /// with. It serves members of any type, so it takes the member options untyped.
    /// </summary>
    private static Action<object> AfterScanActionsSetting() =>
        options => ((dynamic)options).Ignore();

    /// <summary>
    /// The file's mailing block from the report-after-scan settings of the project: the recipients
    /// come one by one from the comma-joined list.
    /// </summary>
    private static Action<IMemberConfigurationExpression<ScanSettingsModel, AiprojSettingsFile, MailingProjectSettingsFile>> ReportAfterScanSetting() =>
        options => options.MapFrom(src => new MailingProjectSettingsFile
        {
            Enabled = src.SendEmailWithReportsAfterScan,
            EmailRecipients = (src.ReportEmailRecipients ?? string.Empty)
                .Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
        });
}
