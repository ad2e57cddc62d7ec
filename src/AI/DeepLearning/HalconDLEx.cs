/*
 * Wraps two Halcon deep-learning models, one for segmentation and one for classification, each
 * with its own handle and preprocessing parameters. LoadModel reads whichever models are requested
 * and builds their parameters, so it must run before Detection or the classification methods.
 * Detection uses the segmentation model and the two classification methods use the other. Halcon
 * procedures outside HOperatorSet are called by reflection on the object held by aivision, with
 * out-values read back from the argument arrays. Each detection resizes the image to the model's
 * size and shifts gray values by -127 before inference.
 */
using HalconDotNet;
using System;
using System.Reflection;
using static AI.DeepLearning.VisionDll.GlobalVision;

namespace AI.DeepLearning
{
    public class HalconDLEx
    {
        /// <summary>
        /// Segmentation model handle and its preprocessing parameters, set when LoadModel runs with
        /// isseg.
        /// </summary>
        HTuple o_DLPreprocessParam;
        HTuple hv_o_DLModelHandle;

        /// <summary>
        /// Classification counterparts, set when LoadModel runs with iscls and used by both
        /// classification methods.
        /// </summary>
        HTuple o_DLPreprocessParam2;
        HTuple hv_o_DLModelHandle2;
        private string[] clsClasses;

        Log logger = new Log();
        public HalconDLEx()
        {
        }


        /// <summary>
        /// Null until LoadModel reads a classification model; afterwards it holds that model's
        /// class_names.
        /// </summary>
        public string[] CLSClasses
        {
            get
            {
                return clsClasses;
            }
        }

        /// <summary>
        /// Both flags may be set; each branch reads its own file and overwrites only its own
        /// fields, so calling again replaces the earlier handles.
        /// </summary>
        public void LoadModel(string modelPath, bool iscls, bool isseg)
        {
            //create_dl_preprocess_param
            if (isseg)
            {

                using (HTuple hv_IgnoreClassIDs = new HTuple(), hv_GenParam = new HTuple(), hv_CamParam = new HTuple(), hv_PreprocessParam = new HTuple())
                {
                    // Asks cuDNN for deterministic results, so repeated inference on the same
                    // image gives the same output.
                    HOperatorSet.SetSystem("cudnn_deterministic", "true");
                    //Get DL model
                    HOperatorSet.ReadDlModel(modelPath, out hv_o_DLModelHandle);



                    // Batch size 1 matches the detection methods, which each apply the model to a
                    // single image.
                    HOperatorSet.SetDlModelParam(hv_o_DLModelHandle, "batch_size", 1);

                    //Configure the model
                    HTuple ImageDimensions;
                    HOperatorSet.GetDlModelParam(hv_o_DLModelHandle, "image_dimensions",
                        out ImageDimensions);


                    try
                    {
                        // Calls create_dl_preprocess_param by reflection with type "segmentation",
                        // the model's image_dimensions entries 0, 1 and 2, gray range -127 to 128,
                        // normalization "none" and domain "full_domain". Reflection writes the out
                        // argument back into the array, so the result is taken from slot 12, not
                        // from the field passed in.
                        MethodInfo exampleMethod = aivision.halconType.GetMethod("create_dl_preprocess_param");
                        object[] parameters = new object[] { new HTuple("segmentation"),  new HTuple(ImageDimensions.LArr[0]),
                        new HTuple(ImageDimensions.LArr[1]), new HTuple(ImageDimensions.LArr[2]),
                        new HTuple(-127), new HTuple(128), new HTuple("none"), new HTuple("full_domain"), hv_IgnoreClassIDs, hv_GenParam,
                        hv_CamParam, hv_PreprocessParam, this.o_DLPreprocessParam };
                        exampleMethod.Invoke(aivision.halconObj, parameters);
                        this.o_DLPreprocessParam = (HTuple)parameters[12];
                    }
                    catch (Exception ex)
                    {

                        throw ex;
                    }

                }
            }
            if (iscls)
            {
                using (HTuple hv_IgnoreClassIDs = new HTuple(), hv_GenParam = new HTuple(), hv_CamParam = new HTuple(), hv_PreprocessParam = new HTuple())
                {
                    //Get DL model
                    HOperatorSet.ReadDlModel(modelPath.Replace("model_best", "model_best2"), out hv_o_DLModelHandle2);

                    HOperatorSet.SetDlModelParam(hv_o_DLModelHandle2, "batch_size", 1);

                    //Configure the model

                    HTuple ImageDimensions;
                    HOperatorSet.GetDlModelParam(hv_o_DLModelHandle2, "image_dimensions",
                        out ImageDimensions);
                    HTuple ClassName;
                    HOperatorSet.GetDlModelParam(hv_o_DLModelHandle2, "class_names",
                        out ClassName);

                    clsClasses = ClassName.SArr;

                    try
                    {
                        MethodInfo exampleMethod = aivision.halconType.GetMethod("create_dl_preprocess_param");
                        // Uses the same arguments as the segmentation branch but this model's
                        // dimensions, and stores the result in the classification field.
                        object[] parameters = new object[] { new HTuple("segmentation"),  new HTuple(ImageDimensions.LArr[0]),
                        new HTuple(ImageDimensions.LArr[1]), new HTuple(ImageDimensions.LArr[2]),
                        new HTuple(-127), new HTuple(128), new HTuple("none"), new HTuple("full_domain"), hv_IgnoreClassIDs, hv_GenParam,
                        hv_CamParam, hv_PreprocessParam, this.o_DLPreprocessParam2 };
                        exampleMethod.Invoke(aivision.halconObj, parameters);

                        this.o_DLPreprocessParam2 = (HTuple)parameters[12];
                    }
                    catch (Exception ex)
                    {

                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Hands back two new HObjects, the segmentation result and the confidence image, which the
        /// caller owns and must dispose; only the intermediates are released in finally.
        /// </summary>
        public void Detection(HObject ho_i_Image, out HObject detectedImage, out HObject confidenceImage, bool iscpu)
        {

            HObject ho_Image2 = null, ho_Image3 = null, ho_Image4 = null;
            HTuple hv_Keys = new HTuple();
            HTuple hv_DLSample = new HTuple();
            HTuple hv_ImageDimensions = new HTuple();
            HTuple hv_DLResultBatch = new HTuple();

            try
            {

                //Generate DL sample
                hv_ImageDimensions?.Dispose();
                HOperatorSet.GetDlModelParam(hv_o_DLModelHandle, "image_dimensions", out hv_ImageDimensions);

                // Resizes to the model's width and height, converts to real, then applies scale 1
                // with offset -127: gray 0 becomes -127, 200 becomes 73 and 255 becomes 128, the
                // range given to create_dl_preprocess_param.
                HOperatorSet.ZoomImageSize(ho_i_Image, out ho_Image2, hv_ImageDimensions.LArr[0], hv_ImageDimensions.LArr[1], "constant");
                HOperatorSet.ConvertImageType(ho_Image2, out ho_Image3, "real");
                HOperatorSet.ScaleImage(ho_Image3, out ho_Image4, 1, -127);
                hv_Keys?.Dispose();
                // The input dictionary is built by hand with only an "image" entry rather than
                // through preprocess_dl_samples.
                HOperatorSet.CreateDict(out hv_Keys);
                HOperatorSet.SetDictObject(ho_Image4, hv_Keys, "image");



                hv_DLResultBatch?.Dispose();
                HOperatorSet.ApplyDlModel(hv_o_DLModelHandle, hv_Keys, new HTuple(), out hv_DLResultBatch);

                // hv_DLSample receives the result dictionary's key names only when a result came
                // back; otherwise it stays an empty tuple for the procedures below.
                if ((int)(new HTuple(hv_DLResultBatch.TupleNotEqual(new HTuple()))) != 0)
                {
                    hv_DLSample.Dispose();
                    HOperatorSet.GetDictParam(hv_DLResultBatch, "keys", new HTuple(), out hv_DLSample);
                }

                detectedImage = new HObject();
                // Each reflected procedure fills slot 0 of its argument array, and that slot is
                // read back because the local HObject reference is not updated by the call.
                MethodInfo exampleMethod0 = aivision.halconType.GetMethod("get_segmentation_image_result");
                object[] parameters0 = new object[] { detectedImage, hv_DLSample, hv_DLResultBatch };
                exampleMethod0.Invoke(aivision.halconObj, parameters0);
                detectedImage = parameters0[0] as HObject;

                confidenceImage = new HObject();
                MethodInfo exampleMethod1 = aivision.halconType.GetMethod("get_confidence_image");
                object[] parameters1 = new object[] { confidenceImage, hv_DLSample, hv_DLResultBatch };
                exampleMethod1.Invoke(aivision.halconObj, parameters1);
                confidenceImage = parameters1[0] as HObject;

            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ho_Image2?.Dispose();
                ho_Image3?.Dispose();
                ho_Image4?.Dispose();
                hv_Keys?.Dispose();
                hv_DLSample?.Dispose();
                hv_ImageDimensions?.Dispose();
                hv_DLResultBatch?.Dispose();
            }
        }

        /// <summary>
        /// Returns the first name in classification_class_names, which Halcon orders by confidence,
        /// so this is the top class. hv_Keys holds the image dimensions here.
        /// </summary>
        public string DetectionClassification(HObject ho_i_Image, bool iscpu)
        {
            HObject ho_Image2 = null, ho_Image3 = null, ho_Image4 = null;
            HTuple hv_ClassName = new HTuple();
            HTuple hv_DLResultBatch = new HTuple();
            HTuple hv_Keys2 = new HTuple();
            HTuple hv_Keys = new HTuple();

            try
            {

                //Generate DL sample
                HOperatorSet.GetDlModelParam(hv_o_DLModelHandle2, "image_dimensions", out hv_Keys);
                HOperatorSet.ZoomImageSize(ho_i_Image, out ho_Image2, hv_Keys.LArr[0], hv_Keys.LArr[1], "constant");
                HOperatorSet.ConvertImageType(ho_Image2, out ho_Image3, "real");
                HOperatorSet.ScaleImage(ho_Image3, out ho_Image4, 1, -127);

                hv_Keys2?.Dispose();
                // gen_dl_samples_from_images wraps the scaled image in a sample dictionary, read
                // back from slot 1.
                MethodInfo exampleMethod = aivision.halconType.GetMethod("gen_dl_samples_from_images");
                object[] parameters = new object[] { ho_Image4, hv_Keys2 };
                exampleMethod.Invoke(aivision.halconObj, parameters);
                hv_Keys2 = (HTuple)parameters[1];



                MethodInfo exampleMethod1 = aivision.halconType.GetMethod("preprocess_dl_samples");
                // The sample dictionary is a handle, so preprocess_dl_samples changes the same
                // dictionary that ApplyDlModel then receives; slot 1 is copied back into the field
                // afterwards.
                object[] parameters1 = new object[] { parameters[1], this.o_DLPreprocessParam2 };
                exampleMethod1.Invoke(aivision.halconObj, parameters1);
                this.o_DLPreprocessParam2 = (HTuple)parameters1[1];


                HOperatorSet.ApplyDlModel(hv_o_DLModelHandle2, hv_Keys2, new HTuple(), out hv_DLResultBatch);

                HOperatorSet.GetDictTuple(hv_DLResultBatch, "classification_class_names", out hv_ClassName);
                return hv_ClassName.SArr[0].ToString();
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                ho_Image2?.Dispose();
                ho_Image3?.Dispose();
                ho_Image4?.Dispose();
                hv_ClassName?.Dispose();
                hv_DLResultBatch?.Dispose();
                hv_Keys2?.Dispose();
                hv_Keys?.Dispose();
            }

        }

        /// <summary>
        /// Repeats DetectionClassification's steps with inline out variables and no finally block,
        /// so nothing is disposed here; exceptions propagate the same way.
        /// </summary>
        public string DetectionClassificationTest(HObject ho_i_Image, bool iscpu)
        {
            try
            {

                HOperatorSet.GetDlModelParam(hv_o_DLModelHandle2, "image_dimensions", out HTuple hv_Keys);
                HOperatorSet.ZoomImageSize(ho_i_Image, out HObject hv_Keys2, hv_Keys.LArr[0], hv_Keys.LArr[1], "constant");
                HOperatorSet.ConvertImageType(hv_Keys2, out HObject hv_VarKeys2, "real");
                HOperatorSet.ScaleImage(hv_VarKeys2, out HObject hv_EvaluateImageKey, 1, -127);

                MethodInfo exampleMethod = aivision.halconType.GetMethod("gen_dl_samples_from_images");
                HTuple hv_EvaluateClassIDsKey = new HTuple();
                object[] parameters = new object[] { hv_EvaluateImageKey, hv_EvaluateClassIDsKey };
                exampleMethod.Invoke(aivision.halconObj, parameters);
                hv_EvaluateClassIDsKey = (HTuple)parameters[1];


                MethodInfo exampleMethod1 = aivision.halconType.GetMethod("preprocess_dl_samples");
                object[] parameters1 = new object[] { parameters[1], this.o_DLPreprocessParam2 };
                exampleMethod1.Invoke(aivision.halconObj, parameters1);
                this.o_DLPreprocessParam2 = (HTuple)parameters1[1];


                HOperatorSet.ApplyDlModel(hv_o_DLModelHandle2, hv_EvaluateClassIDsKey, new HTuple(), out HTuple hv_EvaluateClassIDsKey2);
                HOperatorSet.GetDictTuple(hv_EvaluateClassIDsKey2, "classification_class_names", out HTuple hv_GenParamKeys);


                return hv_GenParamKeys.SArr[0].ToString();
            }
            catch (Exception ex)
            {

                throw ex;
            }
        }
    }
}
