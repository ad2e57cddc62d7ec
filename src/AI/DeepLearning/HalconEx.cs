/*
 * Runs the deep-learning inspection for one cell image. PreAction puts the cell's HALCON image
 * into the shared imgObj field and builds a colour copy of the raw buffer. SegAction and ClsAction
 * then read that same field. SegAction refines the model's regions through the global AOI library
 * and measures each connected piece per result entry. ClsAction classifies the whole image or its
 * quadrants and keeps the first defect tile. InitModel loads the model and the test image used by
 * TestVisonAction.
 */
using AI.DeepLearning.Entitys;
using AI.DeepLearning.VisionDll;
using AI.Entitys;
using HalconDotNet;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.DeepLearning
{
    public class HalconEx : VisionEx
    {
        HalconDLEx halconEx = new HalconDLEx();
        public double Scale = 0.025;
        public bool isCpuRun = false;
        /// <summary>
        /// Image of the current cell. PreAction disposes the old value and replaces it, so the two
        /// actions only see what the last PreAction set.
        /// </summary>
        HObject imgObj = new HObject();
        HObject testObj = new HObject();
        public HalconEx( )
        {
            halconEx = new HalconDLEx();
        }

        public void InitModel(string modelpath,  bool iscpu)
        {
            isCpuRun = iscpu;            
            // This read runs before the model-path check, so a missing DefaultImage.bmp in the
            // application folder makes InitModel fail even with an empty path.
            HOperatorSet.ReadImage(out testObj, AppDomain.CurrentDomain.BaseDirectory + "DefaultImage.bmp");
            if (!string.IsNullOrEmpty(modelpath))
            {
                // Each flag is true when at least one configuration entry carries that label. Both
                // flags go to LoadModel along with the fixed file name model_best.hdl.
                bool clsmodel = (Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "分类").FirstOrDefault() != null);
                bool segmodel = (Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "分割").FirstOrDefault() != null);
                halconEx.LoadModel(System.IO.Path.Combine(modelpath, "model_best.hdl"), clsmodel, segmodel);
            }
        }

        public string[] GetClsDefects()
        {
            return halconEx.CLSClasses;
        }

        public string[] GetSegDefects()
        {
            return null;
        }

        /// <summary>
        /// Rebuilds RegionsResult of the cell's segmentation result entries and needs PreAction
        /// first. The steps are: pick the scale, run the model, pass its regions and the image to
        /// the AOI library, zoom the returned regions, then measure the pieces of each entry.
        /// </summary>
        public void SegAction(CellEntity cellEntity)
        {
            //// 1 设置比例 
            if (cellEntity.Scale > 0)
            {
                // A positive cell scale wins and stays in force for later cells. Otherwise the
                // cell is stamped with the current value, 0.025 unless changed.
                Scale = cellEntity.Scale;
            }
            else
            {
                cellEntity.Scale = this.Scale;
            }

            HObject regionObj = new HObject();
            HObject regionClsObj = new HObject();
            halconEx.Detection(imgObj, out regionObj, out regionClsObj, isCpuRun);  // 检测图像缺陷

            //// 2 判断是否存在缺陷
            int objcount = 0;
            HObject concatObj = new HObject();
            try
            {
                // If the AOI library fails, the error is passed on to the caller.
                GlobalVision.aoivision.Detection(imgObj, regionObj, out concatObj);
                // Scales every region by 2 in row and column, so a point at (100, 50) ends at
                // (200, 100).
                HOperatorSet.ZoomRegion(concatObj, out concatObj, 2, 2);
                objcount = concatObj.CountObj();
            }
            catch (Exception)
            {
                concatObj = null;
                throw;
            }


            // With no objects, every entry keeps the RegionsResult it already had.
            if (objcount > 0)
            {
                HObject resultAll = new HObject();         //用于绘制中途所有存储的轮廓
                foreach (var item in cellEntity.DeepLearningSEGResult)
                {
                        HObject wc = new HObject();
                        // SelectObj treats GrayValue as a 1-based position in concatObj, so an
                        // entry with GrayValue 3 gets the third object.
                        HOperatorSet.SelectObj(concatObj, out wc, item.GrayValue);
                        try
                        {
                            HObject temp;
                            HOperatorSet.ConcatObj(resultAll, wc, out temp);
                            resultAll = temp.Clone();
                         }
                        catch (Exception )
                        {
                            resultAll = wc.Clone();
                        }
                        item.RegionsResult = new List<DeepLearningRegionResultEntity>();
                        var regions = HalconTools.AreaPrimary(wc);              //分割连通域
                        if (regions.Count > 0)
                        {                          
                            for (int i = 0; i < regions.Count; i++)
                            {
                                HTuple x, y, phi;
                                // AreaCenter yields area, row and column, so x holds the pixel
                                // area, y the row and phi the column of the piece's centre.
                                HOperatorSet.AreaCenter(regions[i], out x, out y, out phi);
                                if (x <= 4)
                                {
                                    continue; //如果区域面积小于等于4，去掉
                                }
                                HTuple mean, deviation;
                                // Measured over wc, the entry's whole selection, so all pieces of
                                // one entry share these values.
                                HOperatorSet.Intensity(wc, imgObj, out mean, out deviation);

                                var aa = new DeepLearningRegionResultEntity();
                                // Pixel area times Scale squared: 400 pixels at 0.025 give 0.25.
                                double area1 = x * this.Scale * this.Scale;
                                aa.Area = area1;
                                HTuple row, column, radius;
                                HOperatorSet.SmallestCircle(regions[i], out row, out column, out radius);
                                // Length is the scaled diameter of the smallest enclosing circle:
                                // a radius of 20 pixels at 0.025 gives 1.0.
                                area1 = radius * this.Scale;
                                aa.Lenght = area1 * 2;
                                aa.GrayMean = mean;
                                aa.Deviation = deviation;
                                aa.XldPoints = HalconTools.GetRegionXld(regions[i]);
                                aa.XCenter = (int)phi.D;
                                aa.YCenter = (int)y.D;
                                item.RegionsResult.Add(aa);
                            }
                        }
                }
            }
        }

        /// <summary>
        /// The Input of the "分类" configuration entry sets the split. Above 1, the image is cut into
        /// four quadrants. A missing entry keeps 1, and a non-numeric Input parses to 0, so either
        /// way the image is classified whole.
        /// </summary>
        public void ClsAction(CellEntity cellEntity)
        {
            int x = 1;
            var config = Config.SingleVisionConfig.VisionEntities.Where(s => s.Label == "分类").FirstOrDefault();
            if (config != null)
            {
                int.TryParse(config.Input, out x);
            }

            List<HObject> imgList = new List<HObject>();
            if (x > 1)
            {
                HTuple hv_Width, hv_Height;
                HOperatorSet.GetImageSize(imgObj, out hv_Width, out hv_Height);
                // CropPart takes row, column, width and height, giving top-left, top-right,
                // bottom-left and bottom-right tiles. A 1000 by 800 image gives four 500 by 400
                // tiles.
                HOperatorSet.CropPart(imgObj, out HObject ImageOut1, 0, 0, hv_Width / 2, hv_Height / 2);
                HOperatorSet.CropPart(imgObj, out HObject ImageOut2, 0, hv_Width / 2, hv_Width / 2, hv_Height / 2);
                HOperatorSet.CropPart(imgObj, out HObject ImageOut3, hv_Height / 2, 0, hv_Width / 2, hv_Height / 2);
                HOperatorSet.CropPart(imgObj, out HObject ImageOut4, hv_Height / 2, hv_Width / 2, hv_Width / 2, hv_Height / 2);
                imgList.Add(ImageOut1);
                imgList.Add(ImageOut2);
                imgList.Add(ImageOut3);
                imgList.Add(ImageOut4);
            }
            else
            {
                imgList.Add(imgObj);
            }


            string cls = "";
            int index = 0;
            bool found = false;
            // Stops at the first tile whose class is non-empty and not "ok" in any letter case.
            // index counts the tiles classified so far.
            foreach (var item in imgList)
            {
                cls = halconEx.DetectionClassification(item, isCpuRun);
                index++;

                if (!string.IsNullOrEmpty(cls) && cls.ToLower() != "ok")
                {
                    cellEntity.ResultImage.SmallImageObject = item;
                    found = true;
                    break;
                }
            }           
            // Disposes every tile except the kept one. With a defect in tile 2, index is 2, so
            // tiles 1, 3 and 4 go. With no defect in four tiles, index is 4 and all go. A single
            // whole image with index 1 is never disposed, since it is the shared imgObj.
            for (int i = 0; i < imgList.Count; i++)
            {
                if (index != i + 1 || (index >= 4 && !found))
                {
                    imgList[i]?.Dispose();
                }
            }

            cellEntity.CLSResultValue = cls;
        }

        /// <summary>
        /// Takes ownership of the cell's HALCON image, which the next call disposes. It also stores
        /// a three-channel copy of the 8-bit buffer as the result image.
        /// </summary>
        public void PreAction(CellEntity cellEntity)
        {
            HObject imgObj = null;
            HObject regObj = null;                       
            try
            {
                this.imgObj?.Dispose();
                this.imgObj = cellEntity.Image.ImageObject as HObject;

                // Buff is read as Height rows of Width one-byte pixels with no row padding, so it
                // must hold at least Width times Height bytes.
                OpenCvSharp.Mat src12 = OpenCvSharp.Mat.FromPixelData(cellEntity.Image.Height, cellEntity.Image.Width, OpenCvSharp.MatType.CV_8UC1, cellEntity.Image.Buff);
                OpenCvSharp.Mat dst12 = new OpenCvSharp.Mat(cellEntity.Image.Height, cellEntity.Image.Width, OpenCvSharp.MatType.CV_8UC3);
                OpenCvSharp.Cv2.CvtColor(src12, dst12, OpenCvSharp.ColorConversionCodes.GRAY2BGR);
                cellEntity.ResultImage.ImageObject = dst12;

                src12?.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                imgObj?.Dispose();
                regObj?.Dispose();
            }
        }
        public void TestVisonAction()
        {
            halconEx.DetectionClassificationTest(testObj, false);
        }
    }
}
