/*
 * Asynchronously reports whether a resource, given as a string or a Uri, is accessible.
 */
using System;
using System.Threading.Tasks;

namespace AI.Enterprise.Auth.Interfaces
{
    public interface IPingResource
    {
        Task<bool> AccessibleAsync(string uri);

        Task<bool> AccessibleAsync(Uri uri);
    }
}
