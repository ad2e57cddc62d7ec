using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Messages.Serialization
{
    /// <summary>
    /// Contract resolver for the polymorphic converters: types derived from TBase are resolved
    /// without the converter that their base names, so a converter that has picked the concrete
    /// type can hand it on without coming back to itself.
    /// </summary>
    public sealed class BaseSpecifiedConcreteClassConverter<TBase> : DefaultContractResolver
    {
        private static readonly BaseSpecifiedConcreteClassConverter<TBase> _resolver = new BaseSpecifiedConcreteClassConverter<TBase>();

        public static IContractResolver GetResolver() => _resolver;

        protected override JsonConverter ResolveContractConverter(Type objectType)
        {
            if (typeof(TBase).IsAssignableFrom(objectType))
            {
                return null;
            }

            return base.ResolveContractConverter(objectType);
        }
    }
}
