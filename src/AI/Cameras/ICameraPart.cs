/*
 * Declares the three-member ServerCategory enum in the AI.Cameras namespace.
 */
using AI.Cameras.Entitys;
using System.Collections.Generic;

namespace AI.Cameras
{
    public enum ServerCategory
    {
        ServerAll,

        ServerAcq,

        ServerAcqDevice
    }
}
