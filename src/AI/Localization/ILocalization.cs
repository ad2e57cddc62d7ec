using AI.Localization.Contracts;

namespace AI.Localization;

/// <summary>String localization that is looked up both by culture and in the current culture.</summary>
public interface ILocalization : ILocalization<string>, ITargetedLocalization<string>
{
}
