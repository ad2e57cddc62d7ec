/*
 * Names a Type and two declaration strings, FirstDeclaration and SecondDeclaration, with no check
 * that they differ.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class ClassDeclarationCollision : ErrorBase
    {
        public string Type { get; set; }

        public string FirstDeclaration { get; set; }

        public string SecondDeclaration { get; set; }
    }
}
