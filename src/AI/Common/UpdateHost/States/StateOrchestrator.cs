/*
 * Runs update steps in call order against one shared context and returns itself so calls can be
 * chained. Each step is created by reflection and receives the update client when it derives from
 * StateBaseWithClient.
 */
using System;

using AI.Common.UpdateHost.Client;

namespace AI.Common.UpdateHost.States
{
    public class StateOrchestrator
    {
        private IStateContext _context;
        private IUpdateApiProxy _client;

        public StateOrchestrator(IStateContext context, IUpdateApiProxy client)
        {
            _context = context;
            _client = client;
        }

        public StateOrchestrator Run<T>() where T : StateBase
        {
            Type stateType = typeof(T);
            T state;
            // Only a direct child or grandchild of StateBaseWithClient gets the client
            // constructor. Any other type needs a public parameterless constructor, or
            // CreateInstance throws MissingMethodException.
            if (stateType.BaseType?.BaseType == typeof(StateBaseWithClient) || stateType.BaseType == typeof(StateBaseWithClient))
            {
                state = (T)Activator.CreateInstance(stateType, _client);
            }
            else
            {
                state = (T)Activator.CreateInstance(stateType);
            }

            state.Begin(_context);

            return this;
        }

        public StateOrchestrator RunIf<T>(Func<IStateContext,bool> predicate) where T : StateBase
        {
            if (predicate(_context))
            {
                return this.Run<T>();
            }

            return this;
        }
    }
}
