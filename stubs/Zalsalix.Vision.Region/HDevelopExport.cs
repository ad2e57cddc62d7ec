// Plain stand-in for Zalsalix.Vision.Region.dll, a vision library that 014's GlobalVision loads by
// reflection and that is not in the files. 014 only creates its HDevelopExport and calls nothing.
public class HDevelopExport
{
}
