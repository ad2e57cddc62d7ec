/*
 * Runs a deep-learning model on one cell image through GlobalVision.aivision and turns its outputs
 * into defect results on the CellEntity. PreAction must run first: it turns the cell's HALCON
 * image into interleaved three-channel bytes, a full-size copy for ResultImage and a 512×512 copy
 * in deepData, which SegAction and ClsAction both read. SegAction passes the model's per-pixel
 * output to GlobalVision.aoivision.Detection, measures the regions for each segmentation defect
 * and copies them to matching classification entries. ClsAction writes per-class confidences and
 * the winning class name. InitModel loads the model and a default 512×512 image, which
 * TestVisonAction classifies.
 */
using AI.DeepLearning.VisionDll;
using AI.Entitys;
using HalconDotNet;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace AI.DeepLearning.Pytorch
{
    public class PyTorchEx:VisionEx
    {
        /// <summary>
        /// Length per pixel: region areas are multiplied by its square and circle radii by it once.
        /// </summary>
        public double Scale = 0.025;
        public bool isCpuRun = false;
        /// <summary>
        /// Filled by PreAction with 512*512*3 bytes and read by both SegAction and ClsAction.
        /// </summary>
        private byte[] deepData = null;
        private byte[] testMatData;

        public void InitModel(string modelpath, bool iscpu)
        {
            try
            {
                isCpuRun = iscpu;
                // The default image is resized in place to 512×512 and copied raw in OpenCV's BGR
                // order, 786432 bytes.
                Mat mat = new Mat(AppDomain.CurrentDomain.BaseDirectory + "DefaultImage.bmp", ImreadModes.Color);
                Cv2.Resize(mat, mat, new OpenCvSharp.Size(512, 512));
                testMatData = new byte[mat.Width * mat.Height * 3];
                Marshal.Copy(mat.Data, testMatData, 0, testMatData.Length);

                // Any failure here is only logged, so the caller isn't told whether the model
                // loaded.
                GlobalVision.aivision.InitModelFile(System.IO.Path.Combine(modelpath, "solar_cell_cls.onnx"), isCpuRun);
            }
            catch (Exception ex)
            {
                Log.Info("模型初始化错误：" + ex.ToString());
            }
        }

        public string[] GetClsDefects()
        {
            return GlobalVision.aivision.GetClsDefects();
        }

        public string[] GetSegDefects()
        {
            return GlobalVision.aivision.GetSegDefects();

        }
        public void SegAction(CellEntity cellEntity)
        {
            // Only a positive scale overrides, so 0 or a negative value keeps the previous Scale.
            if (cellEntity.Scale > 0)
                Scale = cellEntity.Scale;
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();

            stopwatch.Restart();
            // The model writes one long label per pixel of the 512×512 input.
            GlobalVision.aivision.SegVisionAction(deepData, 512,512,3,out long[] deepResult);

            // In the default unchecked context the byte cast keeps the low 8 bits, so 3 stays 3
            // and 257 becomes 1.
            byte[] outputs = Array.ConvertAll<long, byte>(deepResult, input => (byte)input);
            HObject hInput = null, hOutput = null, xldRegions = null;
            HObject preResult = null;
            stopwatch.Restart();
            hInput = HalconTools.GetHalconImage(deepData, 512, 512);
            hOutput = HalconTools.GetHalconImage(outputs, 512, 512);
            stopwatch.Restart();
            int cnum = 0;
            try
            {
                GlobalVision.aoivision.Detection(hInput, hOutput, out xldRegions);
                // Scales the detected regions by 2 in both directions, mapping coordinates from
                // the 512 grid to a 1024 grid.
                HOperatorSet.ZoomRegion(xldRegions, out xldRegions, 2, 2);
                cnum = xldRegions.CountObj();
            }
            catch (Exception)
            {
                // A failed detection only clears the regions; the error is not logged.
                xldRegions = null;
            }
            stopwatch.Restart();
            // Each segmentation defect picks its region by GrayValue, which SelectObj treats as a
            // 1-based index, so GrayValue 2 selects the second region.
            foreach (DeepLearningResultEntity item in cellEntity.DeepLearningSEGResult)
            {
                HObject hObject = new HObject();
                HObject objectSelected = null;
                HObject preout = null;
                List<HObject> hObjects = null;

                try
                {
                    HOperatorSet.SelectObj(xldRegions, out objectSelected, item.GrayValue);
                    hObject = objectSelected;
                    try
                    {
                        // All selected regions are collected in preResult; when concatenation
                        // throws, preResult restarts from a clone of the current selection.
                        HOperatorSet.ConcatObj(preResult, hObject, out preout);
                        preResult = preout.Clone();
                    }
                    catch (Exception)
                    {
                        preResult = hObject.Clone();
                    }
                    item.RegionsResult = new List<DeepLearningRegionResultEntity>();
                    // Each object returned by HalconTools.AreaPrimary is measured and reported as
                    // a separate region.
                    hObjects = HalconTools.AreaPrimary(hObject);
                    if (hObjects.Count > 0)
                    {
                        for (int i = 0; i < hObjects.Count; i++)
                        {
                            HTuple area = null;
                            HTuple row = null;
                            HTuple column = null, r = null, cx = null, cy = null, mrow = null, mcol = null;
                            try
                            {

                                HOperatorSet.AreaCenter(hObjects[i], out area, out row, out column);
                                // Regions of 4 pixels or fewer are skipped; the finally block
                                // still disposes their tuples.
                                if (area <= 4)
                                {
                                    continue;
                                }
                                DeepLearningRegionResultEntity region = new DeepLearningRegionResultEntity();

                                // Intensity yields the mean and the deviation of the gray values
                                // inside the region on the cell's own image, stored as GrayMean
                                // and Deviation.
                                HOperatorSet.Intensity(hObjects[i], cellEntity.Image.ImageObject as HObject, out mrow, out mcol);
                                // Example: 100 pixels at Scale 0.025 gives 100 × 0.000625 =
                                // 0.0625.
                                double are = area * Scale*Scale;
                                region.Area = are;

                                // Length is the diameter of the smallest enclosing circle, so
                                // radius 20 at Scale 0.025 gives 20 × 0.025 × 2 = 1.0.
                                HOperatorSet.SmallestCircle(hObjects[i], out cx, out cy, out r);
                                are = r * Scale;
                                region.Lenght = are*2;

                                region.GrayMean = mrow;
                                region.Deviation = mcol;
                                region.XldPoints = HalconTools.GetRegionXld( hObjects[i]);
                                // The cast truncates the center coordinates toward zero.
                                region.XCenter = (int)column.D;
                                region.YCenter = (int)row.D;
                                item.RegionsResult.Add(region);
                            }
                            catch (Exception ee)
                            {
                                // The failure is logged here and again by the outer catch, then
                                // leaves SegAction, so the remaining defects are not processed.
                                Log.Info("计算结果区域的特征数据失败" + ee.ToString());

                                throw ee;
                            }
                            finally
                            {
                                area?.Dispose();
                                row?.Dispose();
                                column?.Dispose();
                                r?.Dispose();
                                cx?.Dispose();
                                cy?.Dispose();
                                mrow?.Dispose();
                                mcol?.Dispose();
                            }
                        }
                    }
                }
                catch (Exception se)
                {
                    Log.Info("分割结果处理错误"+se.ToString());
                    throw se;
                }
                finally
                {
                    hObject?.Dispose();
                    objectSelected?.Dispose();
                    preout?.Dispose();
                    hObjects?.ForEach(s => s?.Dispose());

                }

              
                //处理分类结果
                foreach (DeepLearningCLSResultEntity clsentity in cellEntity.DeepLearningCLSResult)
                {
                    // Every classification entry gets CloneRegionResult() from each SEG entry
                    // whose DefectName matches this segmentation defect.
                    foreach (var item2 in clsentity.SEGResult)
                    {
                        if (item2.DefectName == item.DefectName)
                        {
                            item2.RegionsResult = item.CloneRegionResult();
                        }
                    }
                }
            }

            // The whole-image objects are released only after all defects are processed.
            xldRegions?.Dispose();
            hOutput?.Dispose();
            hInput?.Dispose();
            preResult?.Dispose();
        }
        public void ClsAction(CellEntity cellEntity)
        {
            int result = -1;
            float [] fp;
            // result is the chosen class index and fp holds one confidence per class.
            GlobalVision.aivision.ClsVisionAction(deepData, 512, 512,3, out result,out fp);
            if (fp != null)
            {
                // Confidences are assigned by position for the shorter of the two lengths, so 4
                // entries and 3 scores set only the first 3.
                for(int i=0;i< Math.Min(cellEntity.DeepLearningCLSResult.Count, fp.Length); ++i)
                {
                    cellEntity.DeepLearningCLSResult[i].Confidence = fp[i];
                }
                // result indexes DeepLearningCLSResult directly, so the model's class order must
                // match that list; an index outside it throws ArgumentOutOfRangeException.
                cellEntity.CLSResultValue =cellEntity.DeepLearningCLSResult[result ].DefectName;
            }
        }

        public void PreAction(CellEntity cellEntity)
        {
            HTuple pointer, type, width, height;
            HObject preColor = null;
            HObject trans = null;
            HObject testIn= null;
            HObject testTrans = null;
            HObject testColor = null;
            try
            {
                HObject source = cellEntity.Image.ImageObject as HObject;
                // Copies the one input channel into all three channels.
                HOperatorSet.Compose3(source, source, source, out preColor);//灰度图变三通道
                // Packs the three channels into one byte plane in rgb order with no row padding,
                // so a copy of height × width × 3 bytes covers it.
                HOperatorSet.InterleaveChannels(preColor, out trans, "rgb", "match", 0);
                HOperatorSet.GetImagePointer1(trans, out pointer, out type, out width, out height);
                // The buffer size comes from the cell's Image dimensions and assumes they match
                // the HALCON image.
                byte[] tempData = new byte[cellEntity.Image.Height * cellEntity.Image.Width * 3];
                Marshal.Copy(pointer, tempData, 0, tempData.Length);
                cellEntity.ResultImage.PixelByteData = tempData;

                // The image is scaled to 512×512 with constant interpolation, then prepared in the
                // same way to give the 786432-byte model input.
                HOperatorSet.ZoomImageSize(source, out testIn, 512, 512, "constant");
                HOperatorSet.Compose3(testIn, testIn, testIn, out testColor);
                HOperatorSet.InterleaveChannels(testColor, out testTrans, "rgb", "match", 0);
                HOperatorSet.GetImagePointer1(testTrans, out HTuple testpointer, out type, out width, out height);
                deepData = new byte[512*512*3];
                Marshal.Copy(testpointer, deepData, 0, deepData.Length);
            }
            catch (Exception ex)
            {
                Log.Info("图片变三通道错误"+ex.ToString());

                throw ex;
            }
            finally
            {
                preColor?.Dispose();
                trans?.Dispose();
                testIn?.Dispose();

            }

        }

        private unsafe void UnpackPacket(byte[] data, int recv)
        {
            short dataLength = 0;
            int index = 0;
            //获取包长度
            fixed (byte* p = data)
            {
                dataLength = *(p + 0);
                short* temp = (short*)(p + 2);
                index = (int)*(temp);
            }
        }
        public void TestVisonAction()
        {
            // Classifies the default image prepared by InitModel and needs it to have succeeded;
            // the outputs are not kept.
            GlobalVision.aivision.ClsVisionAction(testMatData, 512,512,3, out int result,out float [] fp);
        }
    }
}
