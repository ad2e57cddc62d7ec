/*
 * Wraps an AI assembly loaded at run time that provides two entry objects. The HALCON object
 * serves Detection and CorrectImage. The PyTorch object serves model loading, class lists,
 * classification and segmentation. Every call goes through reflection, with inputs and out slots
 * in one argument array that Invoke fills. No failure propagates: HALCON calls return null
 * silently, and PyTorch calls log the exception and leave null or default outputs.
 */
using AI.DeepLearning;
using HalconDotNet;
using OpenCvSharp;
using System;
using System.Diagnostics;
using System.Reflection;

namespace AI.DeepLearning.VisionDll
{
    public class ZalsalixVisionAIEx
    {
        Assembly assembly;
        /// <summary>
        /// Each type and object stays null if its creation failed.
        /// </summary>
        public Type halconType;
        public object halconObj;
        public Type pytorchType;
        public object pytorchObj;
        public ZalsalixVisionAIEx()
        {

        }
        public ZalsalixVisionAIEx(string dll)
        {
            LaodDll(dll);
        }

        // 加载检测方法
        public void LaodDll(string dll)
        {
            try
            {
                assembly = Assembly.LoadFrom(dll);
            }
            catch (Exception)
            {
                try
                {
                    assembly = Assembly.LoadFrom("Zalsalix.Vision.AI.dll");
                }
                catch (Exception)
                {
                    assembly = null;
                }
            }
            if (assembly != null)
            {
                // The two objects are created in separate try blocks, so either one can fail and
                // be logged while the other still loads.
                try
                {
                    halconType = assembly.GetType("HDevelopExportDL");
                    halconObj = Activator.CreateInstance(halconType);
                }
                catch (Exception ex)
                {
                    Log.Info("Halcon版初始化Samhom.Vision.AI报错：\r\n"+ex.ToString());
                }
                try
                {
                    pytorchType = assembly.GetType("PyTorchHelper");
                    pytorchObj = Activator.CreateInstance(pytorchType);
                }
                catch (Exception ex)
                {
                    Log.Info("Pytorch版初始化Samhom.Vision.AI报错：\r\n" + ex.ToString());
                }

            }
        }

        // 检测图像中的缺陷
        public void Detection(HObject Image, HObject ImageRegion, out HObject DetectedImage)
        {
            try
            {
                // When halconType is null, the resulting exception is caught and becomes a null
                // result.
                MethodInfo hdmi = halconType.GetMethod("Run");
                object[] objs = { Image, ImageRegion, null };
                hdmi.Invoke(halconObj, objs);
                DetectedImage = (HObject)objs[2];
            }
            catch (Exception)
            {
                DetectedImage = null;
            }
        }

        // 图像校正
        public HObject CorrectImage(HObject image, HTuple tuple)
        {
            try
            {
                MethodInfo hdmi = halconType.GetMethod("CorrectImage");
                object[] objs = { image, null, tuple };
                hdmi.Invoke(halconObj, objs);
                return objs[1] as HObject;
            }
            catch (Exception)
            {
                return null;
            }
        }
        // 初始化加载模型--------------Pytorch
        public void InitModelFile(string modelpath, bool iscpu)
        {
            try
            {
                // A failure is only logged, so the caller cannot tell a loaded model from a failed
                // one.
                MethodInfo hdmi = pytorchType.GetMethod("InitModel");               
                object[] objs = { modelpath, iscpu };
                hdmi.Invoke(pytorchObj, objs);
            }
            catch (Exception ex)
            {
                Log.Info("初始化模型错误：\r\n" + ex.ToString());
            }
        }

        // 获取分类缺陷列表-----------------Pytorch
        public string[] GetClsDefects()
        {
            try
            {
                MethodInfo hdmi = pytorchType.GetMethod("GetCLSDefects");
                // A return value that is not a string array also yields null through the as cast.
                return (hdmi.Invoke(pytorchObj, null)) as string[];
            }
            catch (Exception ex)
            {
                Log.Info("获取分类缺陷列表错误：\r\n" + ex.ToString());
                return null;
            }
        }

        // 获取分割缺陷列表---------------Pytorch
        public string[] GetSegDefects()
        {
            try
            {
                MethodInfo hdmi = pytorchType.GetMethod("GetSEGDefects");
                return (hdmi.Invoke(pytorchObj, null)) as string[];
            }
            catch (Exception ex)
            {
                Log.Info("获取分割缺陷列表错误：\r\n" + ex.ToString());
                return null;
            }
        }

        // 分类-----------------Pytorch
        public void ClsVisionAction(byte[] imgPath, int imgHeight, int imgWeight, int channel, out int id, out float[] nnn)
        {            
            // On any failure the outputs stay at id -1 and nnn null.
            id = -1;
            nnn = null;

            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                MethodInfo hdmi = pytorchType.GetMethod("GetCLSResult");
                // The arguments are the pixel bytes, height, width and channel count, then two out
                // slots read back as an int and a float array. A null int slot makes the cast
                // throw, and the catch logs it.
                object[] objs ={
                                    imgPath,
                                    imgHeight,
                                    imgWeight,
                                    channel,
                                    null,
                                    null
                };
                hdmi.Invoke(pytorchObj, objs);
                id = (int)objs[4];
                nnn = (objs[5] as float[]);
            }
            catch (Exception ex)
            {
                Log.Info("分类执行报错：\r\n" + ex.ToString());
            }
        }

        // 分割--------------Pytorch
        public void SegVisionAction(byte[] sourceimage, int imgHeight, int imgWeight, int channel, out long[] nnn)
        {
            nnn = null;
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                MethodInfo hdmi = pytorchType.GetMethod("GetLongSEGResult");
                // Same layout as classification, but with a single out slot read back as a long
                // array.
                object[] objs ={                        
                        sourceimage,
                        imgHeight,
                        imgWeight,
                        channel,
                        null
                };
                sw.Restart();
                hdmi.Invoke(pytorchObj, objs);
                nnn = (objs[4] as long[]);
            }
            catch (Exception ex)
            {
                Log.Info("分割执行报错：\r\n" + ex.ToString());
            }

        }

    }
}
