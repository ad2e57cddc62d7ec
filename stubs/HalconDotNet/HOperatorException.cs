// Plain stand-in for the error that HALCON's operators raise (HalconDotNet); see HTuple.cs.
using System;

namespace HalconDotNet
{
    public class HOperatorException : Exception
    {
        public HOperatorException(string message) : base(message)
        {
        }
    }
}
