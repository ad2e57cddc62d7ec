/*
 * Base for update steps: Begin stores the shared context and then runs the step, so Context is
 * null until Begin is called. StateBaseWithClient adds an update API client supplied through its
 * constructor.
 */
using System.IO;
using System.Reflection;

namespace AI.Common.UpdateHost.States
{
    public abstract class StateBaseWithClient : StateBase
    {
        protected Client.IUpdateApiProxy DownloadClient { get; }

        public StateBaseWithClient(Client.IUpdateApiProxy downloadClient)
        {
            DownloadClient = downloadClient;
        }
    }

    public abstract class StateBase
    {
        protected IStateContext Context { get; private set; }

        public void Begin(IStateContext context)
        {
            Context = context;

            InternalBegin();
        }

        protected abstract void InternalBegin();

        protected static string GetExecutingFolder()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Needs Context.OutputFolder, which the initialization step sets.
        /// </summary>
        protected string GetDistrFolder()
        {
            return Path.Combine(Context.OutputFolder, "Update");
        }
    }
}
