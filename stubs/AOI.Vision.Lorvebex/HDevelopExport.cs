// Plain stand-in for AOI.Vision.Lorvebex.dll, the defect-region library that 014 loads by
// reflection (AOIVisionLorvebexEx) and that is not in the files. Run turns a label image (defect
// class k at the pixels of that class, 0 elsewhere) into one region per class 1..highest label,
// in class order, so that region k holds the pixels labelled k.
using System.Runtime.InteropServices;
using HalconDotNet;

public class HDevelopExport
{
    public void Run(HObject ho_Image, HObject ho_LabelImage, out HObject ho_Regions)
    {
        HOperatorSet.GetImagePointer1(ho_LabelImage, out HTuple pointer, out _, out HTuple width, out HTuple height);
        var labels = new byte[(int)width * (int)height];
        Marshal.Copy((IntPtr)pointer, labels, 0, labels.Length);
        int highest = labels.Length == 0 ? 0 : labels.Max();
        ho_Regions = null;
        for (int k = 1; k <= highest; k++)
        {
            HOperatorSet.Threshold(ho_LabelImage, out HObject region, k, k);
            if (ho_Regions == null)
            {
                ho_Regions = region;
            }
            else
            {
                HOperatorSet.ConcatObj(ho_Regions, region, out ho_Regions);
            }
        }
        if (ho_Regions == null)
        {
            HOperatorSet.Threshold(ho_LabelImage, out ho_Regions, 1, 255);
        }
    }
}
