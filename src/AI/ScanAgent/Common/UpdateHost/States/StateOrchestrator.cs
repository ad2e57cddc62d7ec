/*
 * Runs update states as a fluent chain over one shared context. Each Run creates a state by
 * reflection, passing the client when the state's parent or grandparent is StateBaseWithClient,
 * and begins it at once. RunIf first tests a predicate against the context as earlier states left
 * it. An exception from a state propagates out of Run, so the rest of the chain does not run.
 */
using AI.ScanAgent.Common.UpdateHost.Client;
using AI.ScanAgent.Common.UpdateHost.States.Interfaces;
using System;

namespace AI.ScanAgent.Common.UpdateHost.States
{
    public class StateOrchestrator
    {
        private readonly IStateContext _context;
        private readonly IUpdateApiProxy _client;

        public StateOrchestrator(IStateContext context, IUpdateApiProxy client)
        {
            _context = context;
            _client = client;
        }

        public StateOrchestrator Run<T>() where T : StateBase
        {
            var t = typeof(T);

            T state;

            // Only two levels are checked. DownloadState (parent StateBaseWithClient) and a
            // concrete subclass of BaseCheckForUpdatesState (grandparent StateBaseWithClient) both
            // get the client, while other states are built with no arguments.
            if (t.BaseType?.BaseType == typeof(StateBaseWithClient) || t.BaseType == typeof(StateBaseWithClient))
            {
                state = (T)Activator.CreateInstance(t, _client);
            }
            else
            {
                state = (T)Activator.CreateInstance(t);
            }

            state.Begin(_context);

            return this;
        }

        public StateOrchestrator RunIf<T>(Func<IStateContext, bool> predicate)  where T : StateBase
        {
            // The predicate runs at call time, so it sees values written by the states that ran
            // before it in the chain.
            if (predicate.Invoke(_context))
            {
                return Run<T>();
            }

            return this;
        }
    }
}
