using System;
using System.Reflection;
using AutoMapper;

namespace AI.Common.Utils.Mapping.AutoMapper.AutomapperExtensions;

public static class ResolutionContextExtensions
{
    // AutoMapper 14 keeps the mapper's service constructor (the one given to CreateMapper, which
    // also builds resolvers and converters) behind an internal member of the context.
    private static readonly Func<ResolutionContext, Func<Type, object>> ServiceCtor =
        typeof(ResolutionContext)
            .GetMethod("ServiceCtor", BindingFlags.Instance | BindingFlags.NonPublic)!
            .CreateDelegate<Func<ResolutionContext, Func<Type, object>>>();

    /// <summary>
    /// The service of type T from the mapper's service constructor.
    /// </summary>
    public static T GetService<T>(this ResolutionContext context) => (T)ServiceCtor(context)(typeof(T));
}
