/*
 * Sets up AutoMapper conversions in both directions between user models and domain users, from PM
 * rules to their view models, and from create/update models to PM rules. A rule stores its
 * programming languages as one combined flags value, while the models carry them as an array, so
 * two helpers convert between the forms. Members the caller must not set through a mapping are
 * ignored.
 */
namespace AI.Enterprise.Mappings.Projects
{
    using AI.Domain.User;
    using AI.Enterprise.Models.Configs;
    using AI.Enterprise.Models.User;
    using AutoMapper;
    using Messages.DataContracts.PmTaint;
    using System;
    using System.Linq;

    /// <summary>
    /// PM rule mapping profile.
    /// </summary>
    public class PmRuleMappingProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PmRuleMappingProfile" /> class.
        /// </summary>
        public PmRuleMappingProfile()
        {
            // Ignored members are not written, so they keep whatever value the destination already
            // has; ReverseMap also registers the User to UserModel direction.
            CreateMap<UserModel, User>()
                .ForMember(p => p.AuthProvider, opt => opt.Ignore())
                .ForMember(p => p.CreatedDate, opt => opt.Ignore())
                .ForMember(p => p.ModifiedDate, opt => opt.Ignore())
                .ForMember(p => p.IsExternal, opt => opt.Ignore())
                .ForMember(p => p.IsActive, opt => opt.Ignore())
                .ForMember(p => p.LastLoginDate, opt => opt.Ignore())
                .ForMember(p => p.PasswordChangeRequired, opt => opt.Ignore())
                .ReverseMap();

            // ModifiedBy is built from the user id alone, so its other fields stay at defaults; it
            // is null when no modifying user id is stored.
            CreateMap<PmRule, PmRuleModel>()
                .ForMember(
                    x => x.ProgrammingLanguages,
                    opt => opt.MapFrom(x => MapEnumToArray(x.ProgrammingLanguages)))
                .ForMember(
                    x => x.ModifiedBy,
                    opt => opt.MapFrom(x =>
                        x.ModifiedByUserId.HasValue
                            ? new UserModel { Id = x.ModifiedByUserId.Value }
                            : null));

            // Identity, version, read-only and modification fields are ignored, so mapping onto an
            // existing rule leaves them unchanged.
            CreateMap<PmRuleCreateUpdateModel, PmRule>()
                .ForMember(
                    x => x.ProgrammingLanguages,
                    opt => opt.MapFrom(x => MapArrayToEnum(x.ProgrammingLanguages)))
                .ForMember(x => x.IsReadOnly, opt => opt.Ignore())
                .ForMember(x => x.Id, opt => opt.Ignore())
                .ForMember(x => x.Version, opt => opt.Ignore())
                .ForMember(x => x.ModifiedByUserId, opt => opt.Ignore())
                .ForMember(x => x.ModifiedDate, opt => opt.Ignore());
        }

        /// <summary>
        /// A null array gives None; otherwise the elements are ORed together, so [A, B] gives A|B,
        /// and a repeated element changes nothing.
        /// </summary>
        private static ProgrammingLanguages MapArrayToEnum(ProgrammingLanguages[] x) =>
            x == null
                ? ProgrammingLanguages.None
                : x.Aggregate(ProgrammingLanguages.None, (result, y) => result | y);

        /// <summary>
        /// None is skipped because HasFlag(None) is true for any value; for A|B this returns [A,
        /// B].
        /// </summary>
        private static ProgrammingLanguages[] MapEnumToArray(ProgrammingLanguages x) => Enum.GetValues<ProgrammingLanguages>()
            .Where(y => y != ProgrammingLanguages.None)
            .Where(y => x.HasFlag(y))
            .ToArray();
    }
}
