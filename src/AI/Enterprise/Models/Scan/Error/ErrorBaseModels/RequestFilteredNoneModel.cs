/*
 * Adds nothing to ErrorBaseModel, so it differs from the base only by its type.
 */
using System.ComponentModel.DataAnnotations;

namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class RequestFilteredNoneModel : ErrorBaseModel
    {
        #region Constructors

        public RequestFilteredNoneModel()
        {
        }

        #endregion
    }
}
