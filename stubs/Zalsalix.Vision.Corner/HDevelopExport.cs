// Plain stand-in for Zalsalix.Vision.Corner.dll, the corner check that 014's HalconRegionCornerEx
// loads by reflection and that is not in the files. Action finds the dark areas of a cell image
// (grey values up to 30): their regions, their number, how many are larger than 100 pixels, and
// the largest area. DeepLearn judges a cell with more than four of them "缺角".
using HalconDotNet;

public class HDevelopExport
{
    public void Action(HObject ho_Image, out HObject ho_Regions, out HTuple hv_AreaCount, out HTuple hv_BigAreaCount, out HTuple hv_MaxArea)
    {
        HOperatorSet.Threshold(ho_Image, out HObject dark, 0, 30);
        HOperatorSet.Connection(dark, out ho_Regions);
        HOperatorSet.AreaCenter(ho_Regions, out HTuple area, out _, out _);
        long[] areas = area.LArr;
        hv_AreaCount = areas.Length;
        hv_BigAreaCount = areas.Count(a => a > 100);
        hv_MaxArea = areas.DefaultIfEmpty(0).Max();
    }
}
