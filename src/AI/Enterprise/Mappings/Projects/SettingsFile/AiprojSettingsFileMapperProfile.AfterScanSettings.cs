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
    /// Leaves the file's version out of the map, so that a file made from project settings keeps
    /// the current version it starts with.
    /// </summary>
    private static Action<IMemberConfigurationExpression<ScanSettingsModel, AiprojSettingsFile, Version>> AfterScanActionsSetting() =>
        options => options.Ignore();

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
