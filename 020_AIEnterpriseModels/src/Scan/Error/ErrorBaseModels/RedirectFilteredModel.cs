using System.ComponentModel.DataAnnotations;
using AI.Enterprise.Models.Scan.Error.SecurityBaseModels;
using AI.Enterprise.ModelUtilities.Validation;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    /// <summary>
    /// Adds no members of its own; the type itself identifies a scan error for a filtered redirect.
    /// </summary>
    public class RedirectFilteredModel : ErrorBaseModel
    {
        #region Constructors

        public RedirectFilteredModel()
        {
        }

        #endregion
    }
}
