/*
 * Base for one update step. Begin stores the shared context and then runs InternalBegin, so
 * Context is null until Begin is called. GetDistrFolder needs OutputFolder to be set earlier.
 */
using AI.Common.PathUtils;
using AI.ScanAgent.Common.UpdateHost.States.Interfaces;

namespace AI.ScanAgent.Common.UpdateHost.States
{
    public abstract class StateBase
    {
        protected IStateContext Context { get; private set; }

        public void Begin(IStateContext context)
        {
            this.Context = context;

            InternalBegin();
        }

        protected abstract void InternalBegin();

        protected SystemPath GetDistrFolder()
        {
            return Context.OutputFolder.Append("Update");
        }
    }
}
