// Plain stand-in for Zalsalix.Vision.AI.dll, the deep-learning library that 014 loads by
// reflection (ZalsalixVisionAIEx) and that is not in the files. HDevelopExportDL holds the
// procedures that HalconDLEx calls around HALCON's deep-learning operators: the preprocessing
// parameters are a dictionary of the values given, a sample is a dictionary holding its "image",
// preprocessing brings that image to the parameters' size, and the segmentation and confidence
// images are read from the model's result dictionary.
using HalconDotNet;

public class HDevelopExportDL
{
    public void create_dl_preprocess_param(HTuple hv_DLModelType, HTuple hv_ImageWidth, HTuple hv_ImageHeight, HTuple hv_ImageNumChannels,
        HTuple hv_ImageRangeMin, HTuple hv_ImageRangeMax, HTuple hv_NormalizationType, HTuple hv_DomainHandling, HTuple hv_IgnoreClassIDs,
        HTuple hv_GenParam, HTuple hv_CamParam, HTuple hv_PreprocessParam, out HTuple hv_DLPreprocessParam)
    {
        HOperatorSet.CreateDict(out hv_DLPreprocessParam);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "model_type", hv_DLModelType);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "image_width", hv_ImageWidth);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "image_height", hv_ImageHeight);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "image_num_channels", hv_ImageNumChannels);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "image_range_min", hv_ImageRangeMin);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "image_range_max", hv_ImageRangeMax);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "normalization_type", hv_NormalizationType);
        HOperatorSet.SetDictTuple(hv_DLPreprocessParam, "domain_handling", hv_DomainHandling);
    }

    public void gen_dl_samples_from_images(HObject ho_Images, out HTuple hv_DLSampleBatch)
    {
        HOperatorSet.CreateDict(out hv_DLSampleBatch);
        HOperatorSet.SetDictObject(ho_Images, hv_DLSampleBatch, "image");
    }

    public void preprocess_dl_samples(HTuple hv_DLSampleBatch, HTuple hv_DLPreprocessParam)
    {
        HOperatorSet.GetDictTuple(hv_DLPreprocessParam, "image_width", out HTuple width);
        HOperatorSet.GetDictTuple(hv_DLPreprocessParam, "image_height", out HTuple height);
        HOperatorSet.GetDictObject(out HObject image, hv_DLSampleBatch, "image");
        HOperatorSet.ZoomImageSize(image, out HObject zoomed, width, height, "constant");
        HOperatorSet.SetDictObject(zoomed, hv_DLSampleBatch, "image");
    }

    public void get_segmentation_image_result(out HObject ho_SegmentationImage, HTuple hv_DLSample, HTuple hv_DLResult)
    {
        HOperatorSet.GetDictObject(out ho_SegmentationImage, hv_DLResult, "segmentation_image");
    }

    public void get_confidence_image(out HObject ho_ConfidenceImage, HTuple hv_DLSample, HTuple hv_DLResult)
    {
        HOperatorSet.GetDictObject(out ho_ConfidenceImage, hv_DLResult, "segmentation_confidence");
    }
}
