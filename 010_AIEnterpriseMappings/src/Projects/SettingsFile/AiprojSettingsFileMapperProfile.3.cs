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
}
