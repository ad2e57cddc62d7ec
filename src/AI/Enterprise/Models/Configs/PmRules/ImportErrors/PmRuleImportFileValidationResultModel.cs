/*
 * Result of validating one imported rule file, tied to its form-data index.
 */
namespace AI.Enterprise.Models.Configs.PmRules.ImportErrors;

public record PmRuleImportFileValidationResultModel(string FileName, bool IsValid, int SentFormDataIndex);
