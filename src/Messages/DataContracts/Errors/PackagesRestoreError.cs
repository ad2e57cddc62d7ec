/*
 * Carries one free-form Type string alongside whatever ErrorBase holds.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class PackagesRestoreError : ErrorBase
    {
        public string Type { get; set; }
    }
}
