/*
 * Registers AutoMapper maps between the PmRule entity and its API model, its file form and the
 * import types, plus maps between UserModel and User. The constructor calls MapPatterns once to
 * create every map. The two static helpers convert between one combined ProgrammingLanguages flags
 * value and an array of its set members, so the entity stores a single value while models and
 * files carry a list. Text coming in from models and imported files is trimmed. Identity, version
 * and modification fields are ignored when a PmRule is built, so these maps never fill them.
 */
using System;
using System.Linq;
using AI.Domain.Configs;
using AI.Domain.ExternalAuth;
using AI.Domain.PmRuleVulnTypes;
using AI.Domain.User;
using AI.Enterprise.Models.Configs.PmRules;
using AI.Enterprise.Models.Configs.PmRules.Import;
using AI.Enterprise.Models.Configs.PmRules.ImportErrors;
using AI.Enterprise.Models.PmRuleVulnTypes;
using AI.Enterprise.Models.User;
using AI.Enterprise.PmRulesImport;
using AutoMapper;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.PmTaint.Files;

namespace AI.Enterprise.Mappings
{
    public class PmRulesMappingProfile : Profile
    {

        public PmRulesMappingProfile()
        {
            // Use CreateMap... Etc.. here (Profile methods are the same as configuration methods)
            MapPatterns();
        }

        private void MapPatterns()
        {
            // These Ignore calls apply only to the UserModel to User direction. ReverseMap adds
            // User to UserModel, which copies matching members by name.
            CreateMap<UserModel, User>()
                .ForMember(p => p.AuthProvider, opt => opt.Ignore())
                .ForMember(p => p.CreatedDate, opt => opt.Ignore())
                .ForMember(p => p.ModifiedDate, opt => opt.Ignore())

                // telling AutoMapper to not try to modeling these back to User entity
                .ForMember(p => p.IsExternal, opt => opt.Ignore())
                .ForMember(p => p.IsActive, opt => opt.Ignore())
                .ForMember(p => p.LastLoginDate, opt => opt.Ignore())
                .ForMember(p => p.PasswordChangeRequired, opt => opt.Ignore())
                .ReverseMap();

            // ModifiedBy gets a UserModel holding only Id, and its other members keep their
            // defaults. When ModifiedByUserId is null, ModifiedBy is null.
            CreateMap<PmRule, PmRuleModel>()
                .ForMember(x => x.VulnerabilityType, opt =>
                    opt.MapFrom(x => x.VulnerabilityType))
                .ForMember(x => x.ProgrammingLanguages, opt =>
                    opt.MapFrom(x => MapEnumToArray(x.ProgrammingLanguages)))
                .ForMember(x => x.ModifiedBy, opt =>
                {
                    // User should only be populated if the ModifiedByUserId is set.
                    // User may not be set if the Rule was deleted.

                    opt.MapFrom(x =>
                        x.ModifiedByUserId.HasValue
                            ? new UserModel()
                            {
                                Id = x.ModifiedByUserId.Value,
                            }
                            : null
                    );
                });

            CreateMap<PmRule, PmRuleFile>()
                 .ForMember(dest => dest.ProgrammingLanguages,
                     opt => { opt.MapFrom(src => MapEnumToArray(src.ProgrammingLanguages)); })
                .ForMember(x => x.VulnerabilityType, opt => { opt.MapFrom(x => x.VulnerabilityType); });

            // Every mapping generates a new Guid string for Id, so importing the same file twice
            // yields two rules with different ids. VulnerabilityType is ignored, so the file's
            // value is not copied onto the entity here.
            CreateMap<PmRuleFile, PmRule>()
                .ForMember(dest => dest.Id, opt => { opt.MapFrom(_ => Guid.NewGuid().ToString()); })
                .ForMember(dest => dest.Version, opt => { opt.Ignore(); })
                .ForMember(dest => dest.ModifiedDate, opt => { opt.Ignore(); })
                .ForMember(dest => dest.ModifiedByUserId, opt => { opt.Ignore(); })
                .ForMember(dest => dest.IsReadOnly, opt => { opt.Ignore(); })
                .ForMember(dest => dest.ProgrammingLanguages,
                    opt => { opt.MapFrom(src => MapArrayToEnum(src.ProgrammingLanguages)); })
                .ForMember(x => x.VulnerabilityType, opt => { opt.Ignore(); });

            // Each text field is trimmed; a null source stays null rather than becoming empty.
            // Ignoring Id and Version keeps an update from overwriting the target rule's identity.
            CreateMap<PmRuleCreateUpdateModel, PmRule>()
                .ForMember(dest => dest.Name,
                    opt => { opt.MapFrom((src, _) => src.Name?.Trim()); })
                .ForMember(dest => dest.Description,
                    opt => { opt.MapFrom((src, _) => src.Description?.Trim()); })
                .ForMember(dest => dest.ContactInfo,
                    opt => { opt.MapFrom((src, _) => src.ContactInfo?.Trim()); })
                .ForMember(dest => dest.FilenameWildcard,
                    opt => { opt.MapFrom((src, _) => src.FilenameWildcard?.Trim()); })
                .ForMember(dest => dest.Value,
                    opt => { opt.MapFrom((src, _) => src.Value?.Trim()); })
                .ForMember(x => x.ProgrammingLanguages,
                    opt => { opt.MapFrom(x => MapArrayToEnum(x.ProgrammingLanguages)); })
                .ForMember(x => x.IsReadOnly, opt => { opt.Ignore(); })
                .ForMember(x => x.Id, opt => { opt.Ignore(); })

                .ForMember(x => x.Version, opt => { opt.Ignore(); })
                .ForMember(x => x.ModifiedByUserId, opt => { opt.Ignore(); })
                .ForMember(x => x.ModifiedDate, opt => { opt.Ignore(); })

                .ForMember(x => x.VulnerabilityType, opt => { opt.Ignore(); });

            CreateMap<ImportPmRulesSettingsModel, ImportPmRulesSettings>();
            // The source's ConflictSolution is copied into Solution. All other members map by
            // matching names.
            CreateMap<ImportConflictSolutionModel, ImportConflictSolution>()
                .ForMember(dest => dest.Solution, opt => { opt.MapFrom(src => src.ConflictSolution); });

            CreateMap<PmRuleImportConflict, PmRuleImportConflictModel>();

            // Trimming applies only from the imported model to the file. The reverse map copies
            // these fields by name, untrimmed.
            CreateMap<ImportedPmRuleFileModel, PmRuleFile>()
                .ForMember(dest => dest.Name, opt => { opt.MapFrom((src, _) => src.Name?.Trim()); })
                .ForMember(dest => dest.Description,
                    opt => { opt.MapFrom((src, _) => src.Description?.Trim()); })
                .ForMember(dest => dest.ContactInfo,
                    opt => { opt.MapFrom((src, _) => src.ContactInfo?.Trim()); })
                .ForMember(dest => dest.FilenameWildcard,
                    opt => { opt.MapFrom((src, _) => src.FilenameWildcard?.Trim()); })
                .ForMember(dest => dest.Value,
                    opt => { opt.MapFrom((src, _) => src.Value?.Trim()); })
                .ReverseMap();
        }

        /// <summary>
        /// A null array yields the default value, which is zero, meaning no languages.
        /// </summary>
        private static ProgrammingLanguages MapArrayToEnum(ProgrammingLanguages[] x)
        {
            if (x is null)
            {
                return default;
            }

            // Joins the entries with bitwise OR, starting from zero. For example, [A, B, A] gives
            // A|B, because duplicates add no new bits; an empty array gives zero.
            return x.Aggregate(default(ProgrammingLanguages), (result, y) => result | y);
        }

        /// <summary>
        /// The reverse of MapArrayToEnum: the result lists each named enum value whose bits are all
        /// set in x, in ascending value order. A named combination of flags is returned too when
        /// all of its bits are set.
        /// </summary>
        private static ProgrammingLanguages[] MapEnumToArray(ProgrammingLanguages x)
        {
            return ((ProgrammingLanguages[])Enum.GetValues(typeof(ProgrammingLanguages)))
                .Where(y => y != default)
                .Where(y => x.HasFlag(y))
                .ToArray();
        }
    }
}
