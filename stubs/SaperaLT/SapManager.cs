// Plain stand-in for the Teledyne DALSA Sapera LT frame-grabber SDK (DALSA.SaperaLT.SapClassBasic),
// which drives a device and cannot be had. It offers one acquisition server, "SapStandIn_1", whose
// camera delivers 640 x 480 Mono8 frames, pixel (x, y) of frame n being (x + y + n) mod 256. The
// camera file named to SapAcquisition is not read. A transfer once created delivers one frame per
// Snap, about 10 ms later, through XferNotify; Grab arms it for frames from the camera's own
// trigger, which this stand-in has not; Abort stops that grab, and Snap is refused while it runs.
namespace DALSA.SaperaLT.SapClassBasic
{
    public static class SapManager
    {
        public enum ResourceType
        {
            Acq,
            AcqDevice,
        }

        internal const string ServerName = "SapStandIn_1";

        public static int GetServerCount()
        {
            return 1;
        }

        public static int GetResourceCount(int serverIndex, ResourceType resourceType)
        {
            return serverIndex == 0 && resourceType == ResourceType.Acq ? 1 : 0;
        }

        public static string GetServerName(int serverIndex)
        {
            return serverIndex == 0 ? ServerName : "";
        }
    }
}
