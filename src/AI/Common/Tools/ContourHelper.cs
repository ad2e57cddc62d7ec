/*
 * Works on closed contours given as integer point arrays: it rasterizes lines, arcs and ellipse
 * arcs into connected pixel chains, fills the gaps between contour points, and removes spikes from
 * a contour before smoothing it. PointsOnTheLine is the core, an integer stepping routine that
 * resampling, arcs and ellipses use to join consecutive points without repeating the shared end.
 * ContourDeburr chains the rest: it resamples, finds spike tips by chain codes, grows and deletes
 * each spike, resamples again and finally blurs the X and Y sequences with a Gaussian kernel. The
 * circular index helpers let every walk wrap from the last point back to the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Common.Tools
{
    /// <summary>
    /// 图像轮廓助手
    /// </summary>
    public class ContourHelper
    {
        /// <summary>
        /// Returns a resampled contour even when no spike is found, so the output length usually
        /// differs from the input. filterRadius sets both the blur kernel half-width and how many
        /// wrapped points pad each end before blurring.
        /// </summary>
        public static Point2D[] ContourDeburr(Point2D[] points, int filterRadius = 3)
        {
            // 去毛刺，必须要先补点
            Point2D[] resample = ContourResample(points);

            int resampleCount = resample.Length;
            // With two points or fewer there is no distinct predecessor and successor to test.
            if (resampleCount <= 2)
            {
                return resample;
            }

            List<int> idxBurrPoints = new List<int>();
            // A point is a spike tip when its predecessor and successor lie in the same or
            // adjacent directions from it, so the contour turns back on itself there.
            for (int i = 0; i < resampleCount; ++i)
            {
                int i_pre = i;
                int i_post = i;
                DecrementInCirculation(ref i_pre, resampleCount);
                IncrementInCirculation(ref i_post, resampleCount);

                if (IsBurrPoint(resample[i_pre], resample[i], resample[i_post]))
                {
                    idxBurrPoints.Add(i);
                }
            }

            if (idxBurrPoints.Count <= 0)
            {
                return resample;
            }

            List<int> idxDelPointsTotal = new List<int>();

            // Each tip grows a window outward on both sides; indices collected from different tips
            // are merged without duplicates.
            foreach (int idxBurr in idxBurrPoints)
            {
                bool b_need_search_pre = true;
                bool b_need_search_post = true;

                int idxPreProcessed = idxBurr;
                int idxAfterProcessed = idxBurr;

                int extend_pre = 0;
                int extend_post = 0;

                // The pre side keeps growing while its newest point still touches, as the same or
                // an 8-neighbour pixel, any point from the tip through the current post end, and
                // the post side likewise against the pre side; once neither touches, the two
                // flanks of the spike have separated.
                while (b_need_search_pre | b_need_search_post)
                {
                    if (b_need_search_pre)
                    {
                        DecrementInCirculation(ref idxPreProcessed, resampleCount);
                        extend_pre++;
                    }
                    if (b_need_search_post)
                    {
                        IncrementInCirculation(ref idxAfterProcessed, resampleCount);
                        extend_post++;
                    }

                    // 当前点至后延点的延伸证明需要继续查找
                    bool NeedPreFound = false;
                    for (int i_post = 0; i_post <= extend_post; ++i_post)
                    {
                        int i_post_search = idxBurr;
                        IncrementInCirculation(ref i_post_search, resampleCount, i_post);

                        EnumChainCode code = ChainCodeToReferencePoint(resample[idxPreProcessed], resample[i_post_search]);
                        if (code != EnumChainCode.Gap)
                        {
                            NeedPreFound = true;
                            break;
                        }
                    }

                    if (!NeedPreFound)
                    {
                        b_need_search_pre = false;
                    }

                    // 当前点向前延点的延伸证明需要继续查找
                    bool NeedPostFound = false;
                    for (int i_pre = 0; i_pre <= extend_pre; ++i_pre)
                    {
                        int i_pre_search = idxBurr;
                        DecrementInCirculation(ref i_pre_search, resampleCount, i_pre);
                        EnumChainCode code = ChainCodeToReferencePoint(resample[idxAfterProcessed], resample[i_pre_search]);
                        if (code != EnumChainCode.Gap)
                        {
                            NeedPostFound = true;
                            break;
                        }
                    }

                    if (!NeedPostFound)
                    {
                        b_need_search_post = false;
                    }

                    // 防止寻找范围大于轮廓点数目
                    if (extend_pre + extend_post + 1 >= resampleCount)
                    {
                        break;
                    }
                }

                // The window runs from extend_pre - 1 steps before the tip up to, but not
                // including, extend_post steps after it. For example, with the tip at 10,
                // extend_pre 3 and extend_post 2, startDel is 8 and endDel 12, so indices 8, 9, 10
                // and 11 are marked.
                int startDel = idxBurr;
                int endDel = idxBurr;

                if (extend_pre >= 2)
                {
                    DecrementInCirculation(ref startDel, resampleCount, extend_pre - 1);
                }
                if (extend_post >= 1)
                {
                    IncrementInCirculation(ref endDel, resampleCount, extend_post);
                }

                // The do-while always marks startDel, and marks only that index when the window
                // wrapped so that start and end coincide.
                int idxDel = startDel;
                do
                {
                    if (!idxDelPointsTotal.Contains(idxDel))
                    {
                        idxDelPointsTotal.Add(idxDel);
                    }

                    IncrementInCirculation(ref idxDel, resampleCount);
                } while ((idxDel != endDel) && (startDel != endDel));
            }

            if (idxDelPointsTotal.Count <= 0)
            {
                return resample;
            }

            // 获取待移除点的下标
            idxDelPointsTotal.Sort();
            idxDelPointsTotal.Reverse();
            List<Point2D> deburPointsList = resample.ToList<Point2D>();
            foreach (int i in idxDelPointsTotal)
            {
                deburPointsList.RemoveAt(i);
            }

            // 去除毛刺后，再补点
            Point2D[] deburPoints = ContourResample(deburPointsList.ToArray());

            int count = deburPoints.Length;

            // Too few points to pad both ends with filterRadius neighbours; the resampled contour
            // is returned unsmoothed.
            if (count <= 2 * filterRadius)
            {
                return deburPoints;
            }

            // 防止因为采20领域引起图像毛刺
            // 待滤波的图像轮廓 = 原轮廓 + 尾部的前radius点 + 头部的后radius点
            int filterLen = count + 2 * filterRadius;
            // 尾部的前radius点、轮廓点、头部的后radius点下标索引
            int filterIdxStart = count - filterRadius;

            // The contour is closed, so the padding lets the blur use real neighbours across the
            // seam. For example, with count 10 and filterRadius 3, filterLen is 16 and the indices
            // read are 7, 8, 9, then 0 to 9, then 0, 1, 2.
            double[] srcIntensityX = new double[filterLen];
            double[] srcIntensityY = new double[filterLen];
            for (int i = 0; i < filterLen; ++i)
            {
                // 获取全体轮廓点下标
                int wrappedIndex = (filterIdxStart + i) % count;
                srcIntensityX[i] = deburPoints[wrappedIndex].X;
                srcIntensityY[i] = deburPoints[wrappedIndex].Y;
            }

            // GaussianBlur leaves the first and last filterRadius entries unchanged, but those are
            // only padding and are dropped below.
            double[] dstIntensityX = GaussianBlur(srcIntensityX, filterRadius);
            double[] dstIntensityY = GaussianBlur(srcIntensityY, filterRadius);

            Point2D[] dstIntensity = new Point2D[count];

            for (int i = 0; i < count; ++i)
            {
                // Entry i + filterRadius of the padded sequence is contour point i; the cast
                // truncates the blurred value toward zero.
                dstIntensity[i].X = (int)dstIntensityX[i + filterRadius];
                dstIntensity[i].Y = (int)dstIntensityY[i + filterRadius];
            }

            return dstIntensity;
        }

        /// <summary>
        /// 将轮廓点集转换为串连的点合
        /// </summary>
        public static Point2D[] ContourResample(Point2D[] points, EnumLineType lineType = EnumLineType.EightNeighborhood)
        {
            // Each input point is joined to the one before it, starting from the last point, so
            // the result closes on itself and each step moves one pixel in the chosen
            // neighbourhood.
            int count = points.Length;
            if (count <= 0)
            {
                return Array.Empty<Point2D>();
            }
            // One or two points are copied as they are, without joining.
            if (count <= 2)
            {
                Point2D[] pointCopy = new Point2D[count];
                Array.Copy(points, pointCopy, count);
                return pointCopy;
            }

            List<Point2D> pointList = new List<Point2D>();

            Point2D pointPre = points[count - 1];
            foreach (var pointCur in points)
            {
                Point2D[] linePointsLink = PointsOnTheLine(pointPre, pointCur, lineType);
                // Index 0 is the previous point, already added by the prior segment, so skipping
                // it avoids repeats; a repeated input point yields a one-point line and adds
                // nothing. For example, (0,0), (2,0), (2,2) becomes (1,1), (0,0), (1,0), (2,0),
                // (2,1), (2,2).
                for (int j = 1; j < linePointsLink.Length; j++)
                {
                    pointList.Add(linePointsLink[j]);
                }

                pointPre = pointCur;
            }

            return pointList.ToArray();
        }

        /// <summary>
        /// Wraps index backwards around a ring of circleLen entries; delta is first reduced modulo
        /// circleLen, so one correction is enough when index starts in range and delta is not
        /// negative. For example, index 1, length 5 and delta 8 give delta 3 and index 3.
        /// </summary>
        public static void DecrementInCirculation(ref int index, int circleLen, int delta = 1)
        {
            delta %= circleLen;

            index -= delta;
            if (index < 0)
            {
                index += circleLen;
            }
        }

        /// <summary>
        /// Forward counterpart: index 4, length 5 and delta 2 give 6, which wraps to 1.
        /// </summary>
        public static void IncrementInCirculation(ref int index, int circleLen, int delta = 1)
        {
            delta %= circleLen;

            index += delta;
            if (index >= circleLen)
            {
                index -= circleLen;
            }
        }

        /// <summary>
        /// Convolves only positions whose full kernel window lies inside the array; the first and
        /// last radius entries keep their input values, and an array shorter than 2 * radius + 1
        /// comes back as an unchanged copy. The input array itself is not modified.
        /// </summary>
        public static double[] GaussianBlur(double[] datas, int radius)
        {
            double[] kernel = GaussianKernel(radius);

            int len = datas.Length;
            double[] newDatas = new double[len];
            Array.Copy(datas, newDatas, len);

            int kernelLength = kernel.Length;
            double[] klur = new double[kernelLength];
            for (int i = radius; i < len - radius; ++i)
            {
                double sum = 0;
                for (int j = 0; j < kernelLength; j++)
                {
                    klur[j] = datas[i + j - radius] * kernel[j];
                    sum += klur[j];
                }
                newDatas[i] = sum;
            }

            return newDatas;
        }

        /// <summary>
        /// 根据两个轮廓点，获取这两点构建的直线上的所有点，可选择线段类型
        /// </summary>
        public static Point2D[] PointsOnTheLine(Point2D pointStart, Point2D pointEnd, EnumLineType lineType = EnumLineType.EightNeighborhood)
        {
            // Returns every pixel from pointStart to pointEnd inclusive, in that order.
            // Eight-neighbourhood lines have one point per unit of the longer axis;
            // four-neighbourhood lines move along one axis at a time and have deltaX + deltaY + 1
            // points. Other line types throw ArgumentException.
            if (lineType != EnumLineType.EightNeighborhood && lineType != EnumLineType.FourNeighborhood)
            {
                throw new ArgumentException("lineType should be 'EightNeighborhood' or 'FourNeighborhood'" + "in this function.");
            }

            int offsetX = 1;
            int offsetY = 1;
            int deltaX = pointEnd.X - pointStart.X;
            int deltaY = pointEnd.Y - pointStart.Y;

            int startX = pointStart.X;
            int startY = pointStart.Y;
            // Lines are always stepped from the end with the smaller X; revertFlag then fills the
            // array from the back so the result still starts at pointStart.
            bool revertFlag = deltaX < 0;
            if (revertFlag)
            {
                deltaX = -deltaX;
                deltaY = -deltaY;

                startX = pointEnd.X;
                startY = pointEnd.Y;
            }

            if (deltaY < 0)
            {
                deltaY = -deltaY;
                offsetY = -1;
            }
            // When the line is steeper than 45 degrees the axes swap roles, so the loop always
            // steps once per unit of the longer axis.
            bool flopMajorAxis = deltaY > deltaX;
            if (flopMajorAxis)
            {
                int temp = deltaX;
                deltaX = deltaY;
                deltaY = temp;
                temp = offsetX;
                offsetX = offsetY;
                offsetY = temp;
            }

            int accumulation = 0;
            int accOverFlowForIteration = 0;
            int incEleNum = 0;
            int offsetMajorForAcc = 0;
            int accStepForIteration = 0;
            int offsetMajorForMismatch = 0;
            int offsetMinorForAcc = 0;
            int offsetMinorForMismatch = 0;

            switch (lineType)
            {
                // accumulation is the error term: it starts at deltaX - 2 * deltaY and drops by 2
                // * deltaY each step, and when it is negative the minor coordinate moves and 2 *
                // deltaX is added back. For (0,0) to (3,1) this gives (0,0), (1,0), (2,1), (3,1).
                case EnumLineType.EightNeighborhood:
                    incEleNum = deltaX + 1;
                    accumulation = deltaX - (deltaY + deltaY);
                    accOverFlowForIteration = deltaX + deltaX;
                    offsetMajorForAcc = 0;
                    offsetMinorForAcc = offsetY;
                    accStepForIteration = -(deltaY + deltaY);
                    offsetMajorForMismatch = offsetX;
                    offsetMinorForMismatch = 0;
                    break;
                // Here a negative error moves only along the minor axis, because offsetMajorForAcc
                // cancels the major step made in the same iteration; (0,0) to (2,1) gives (0,0),
                // (1,0), (1,1), (2,1).
                case EnumLineType.FourNeighborhood:
                    incEleNum = deltaX + deltaY + 1;
                    accumulation = 0;
                    accOverFlowForIteration = deltaX + deltaX + deltaY + deltaY;
                    offsetMajorForAcc = -offsetX;
                    offsetMinorForAcc = offsetY;
                    accStepForIteration = -(deltaY + deltaY);
                    offsetMajorForMismatch = offsetX;
                    offsetMinorForMismatch = 0;
                    break;
            }

            // After an axis swap the X and Y offsets trade places too, because startX and startY
            // are still stepped as real image coordinates.
            if (flopMajorAxis)
            {
                int temp = offsetMajorForAcc;
                offsetMajorForAcc = offsetMinorForAcc;
                offsetMinorForAcc = temp;
                temp = offsetMajorForMismatch;
                offsetMajorForMismatch = offsetMinorForMismatch;
                offsetMinorForMismatch = temp;
            }

            Point2D[] pointsOnLine = new Point2D[incEleNum];

            for (int i = 0; i < incEleNum; i++)
            {
                int curEleIndex = i;
                if (revertFlag)
                {
                    curEleIndex = incEleNum - 1 - i;
                }

                pointsOnLine[curEleIndex].X = startX;
                pointsOnLine[curEleIndex].Y = startY;

                if (accumulation < 0)
                {
                    startY += offsetMinorForAcc;
                    accumulation += accOverFlowForIteration;
                    startX += offsetMajorForAcc;
                }
                accumulation += accStepForIteration;
                startX += offsetMajorForMismatch;
                startY += offsetMinorForMismatch;
            }

            return pointsOnLine;
        }

        public static Point2D[] PointsOnTheArc(Point2D pointCenter, float radius, double startAngle, double angleSpan)
        {
            // Angles are in degrees. The arc is cut into chords of about five pixels whose
            // truncated ends are joined by eight-neighbour lines; a negative angleSpan is walked
            // from the far end and the list reversed, so the points still run from startAngle
            // towards startAngle + angleSpan.
            const int forkNumberPerPixel = 5;

            // 起始、结束顺时针角度
            double nStartAngle = startAngle;
            double nEndAngle = startAngle + angleSpan;

            // 调整起始、结束角度顺序
            bool OrderUpsideDown = angleSpan < 0;
            if (OrderUpsideDown)
            {
                double TempAngle = nStartAngle;
                nStartAngle = nEndAngle;
                nEndAngle = TempAngle;
            }

            // 限制角度区间
            while (nStartAngle < 0)
            {
                nStartAngle += 360;
                nEndAngle += 360;
            }
            while (nEndAngle > 360)
            {
                nEndAngle -= 360;
                nStartAngle -= 360;
            }    

            // Both ends shift together by whole turns, keeping the span, and a span over 360
            // degrees becomes one full circle. For example, start 350 and span 30 become -10 and
            // 20.
            if (nEndAngle - nStartAngle > 360)
            {
                nStartAngle = 0;
                nEndAngle = 360;
            }

            // 计算分叉数量
            int forkNumber = Math.Max(1, Convert.ToInt32((Math.PI * 2 * radius * (nEndAngle - nStartAngle) / 360) / forkNumberPerPixel));

            // 分叉角度步长
            double nAngleStep = MathHelper.DegreeToRadian((nEndAngle - nStartAngle) / forkNumber);

            // 旋转角度
            double Angle = MathHelper.DegreeToRadian(nStartAngle);

            // forkNumber is the arc length over five pixels, rounded to the nearest integer and at
            // least one: radius 10 over 90 degrees is about 15.7 pixels, so 3 chords of 30
            // degrees. sinStep holds the cosine of that step and cosStep its sine, and the loop
            // applies them as a rotation of (X, Y) by the step.
            double sinStep = Math.Cos(nAngleStep);
            double cosStep = Math.Sin(nAngleStep);

            double X = radius * Math.Cos(Angle);
            double Y = radius * Math.Sin(Angle);

            double X_New, Y_New;
            var vecPoints = new List<Point2D>();
            // Y is subtracted from the centre, so a positive angle puts the point at a smaller Y
            // than the centre.
            Point2D FirstPoint = new Point2D
            {
                X = pointCenter.X + (int)X,
                Y = pointCenter.Y - (int)Y,
            };
            vecPoints.Add(FirstPoint);

            Point2D NextPoint = new Point2D();
            for (int i = 0; i < forkNumber; i++)
            {
                // Each point is the previous one rotated by the step and kept in doubles; only the
                // pixel positions are truncated.
                X_New = X * sinStep - Y * cosStep;
                Y_New = X * cosStep + Y * sinStep;

                // Bresenham算法模拟向量
                NextPoint.X = pointCenter.X + (int)X_New;
                NextPoint.Y = pointCenter.Y - (int)Y_New;

                Point2D[] vecPointConnect = PointsOnTheLine(FirstPoint, NextPoint, EnumLineType.EightNeighborhood);
                for (int j = 1; j < vecPointConnect.Length; j++)
                {
                    vecPoints.Add(vecPointConnect[j]);
                }

                X = X_New;
                Y = Y_New;
                FirstPoint = NextPoint;
            }

            if (OrderUpsideDown)
            {
                // 倒序输出
                vecPoints.Reverse();
            }

            return vecPoints.ToArray();
        }

        public static Point2D[] PointsOnTheEllipse(Point2D pointCenter, float width, float height, double angle, double startAngle, double angleSpan)
        {
            // width and height are full axis lengths, halved here into semi-axes; angle tilts the
            // whole ellipse, while startAngle and angleSpan select the parametric range in degrees
            // and are normalised the same way as in PointsOnTheArc.
            float A = width / 2;
            float B = height / 2;

            const int forkNumberPerPixel = 5;

            // [0, 360]
            while (angle < 0) angle += 360;
            while (angle > 360) angle -= 360;

            double nStartAngle = startAngle;
            double nEndAngle = startAngle + angleSpan;
            bool OrderUpsideDown = angleSpan < 0;
            if (OrderUpsideDown)
            {
                double TempAngle = nStartAngle;
                nStartAngle = nEndAngle;
                nEndAngle = TempAngle;
            }

            while (nStartAngle < 0)
            {
                nStartAngle += 360;
                nEndAngle += 360;
            }

            while (nEndAngle > 360)
            {
                nEndAngle -= 360;
                nStartAngle -= 360;
            }

            if (nEndAngle - nStartAngle > 360)
            {
                nStartAngle = 0;
                nEndAngle = 360;
            }

            // The perimeter is taken as 2 * pi * sqrt(A^2 + B^2) with five pixels per chord; width
            // 20 and height 20 over 360 degrees give about 88.9 / 5, so 18 chords.
            int forkNumber = Math.Max(1, Convert.ToInt32((Math.PI * 2 * Math.Sqrt(Math.Pow(A, 2) + Math.Pow(B, 2)) * (nEndAngle - nStartAngle) / 360) / forkNumberPerPixel));
            double nAngleStep = (nEndAngle - nStartAngle) / forkNumber;
            double sectorStartRad = MathHelper.DegreeToRadian(angle);
            double startAngleRad = MathHelper.DegreeToRadian(nStartAngle);

            // sin holds the cosine of the tilt and cos its sine, so the expressions below rotate
            // (x, y) by angle before Y is subtracted from the centre.
            double sin = Math.Cos(sectorStartRad);
            double cos = Math.Sin(sectorStartRad);

            double x = A * Math.Cos(startAngleRad);
            double y = B * Math.Sin(startAngleRad);

            double theta;
            var vecPoints = new List<Point2D>();
            Point2D firstPoint = new Point2D
            {
                X = pointCenter.X + (int)(x * sin - y * cos),
                Y = pointCenter.Y - (int)(x * cos + y * sin),
            };
            vecPoints.Add(firstPoint);

            Point2D nextPoint = new Point2D();
            // Each point is computed from its own parametric angle rather than from the previous
            // point, and the last one lands on nEndAngle.
            for (int i = 1; i <= forkNumber; i++)
            {
                theta = MathHelper.DegreeToRadian(nStartAngle + nAngleStep * i);
                x = A * Math.Cos(theta);
                y = B * Math.Sin(theta);

                nextPoint.X = pointCenter.X + (int)(x * sin - y * cos);
                nextPoint.Y = pointCenter.Y - (int)(x * cos + y * sin);

                Point2D[] vecPointConnect = PointsOnTheLine(firstPoint, nextPoint, EnumLineType.EightNeighborhood);
                for (int j = 1; j < vecPointConnect.Length; j++)
                {
                    vecPoints.Add(vecPointConnect[j]);
                }
                firstPoint = nextPoint;
            }

            if (OrderUpsideDown)
            {
                vecPoints.Reverse();
            }

            return vecPoints.ToArray() ;
        }

        /// <summary>
        /// Classifies pointToAdd relative to pointRef as the same pixel, one of the eight
        /// neighbouring directions, or Gap for anything farther away.
        /// </summary>
        private static EnumChainCode ChainCodeToReferencePoint(Point2D pointRef, Point2D pointToAdd)
        {
            int x_offset = pointToAdd.X - pointRef.X;
            int y_offset = pointToAdd.Y - pointRef.Y;

            // 链码方向（顺时针）
            if (x_offset == 0 && y_offset == 0)
            {
                return EnumChainCode.Overlap;
            }
            else if (x_offset == -1 && y_offset == 0)
            {
                return EnumChainCode.Left;
            }
            else if (x_offset == 1 && y_offset == 0)
            {
                return EnumChainCode.Right;
            }
            else if (x_offset == -1 && y_offset == -1)
            {
                return EnumChainCode.UpLeft;
            }
            else if (x_offset == 0 && y_offset == -1)
            {
                return EnumChainCode.Up;
            }
            else if (x_offset == 1 && y_offset == -1)
            {
                return EnumChainCode.UpRight;
            }
            else if (x_offset == -1 && y_offset == 1)
            {
                return EnumChainCode.DownLeft;
            }
            else if (x_offset == 0 && y_offset == 1)
            {
                return EnumChainCode.Down;
            }
            else if (x_offset == 1 && y_offset == 1)
            {
                return EnumChainCode.DownRight;
            }
            else
            {
                // 方向相隔
                return EnumChainCode.Gap;
            }
        }

        /// <summary>
        /// Compares the numeric chain codes of both neighbours, and only values from 0 to 7 count;
        /// any other code means no spike. A difference of 1 or less puts both neighbours the same
        /// or an adjacent way, and a difference of 7 treats the first and last codes of that range
        /// as adjacent.
        /// </summary>
        private static bool IsBurrPoint(Point2D pointBefore, Point2D pointCur, Point2D pointAfter)
        {
            int pre_offset = (int)ChainCodeToReferencePoint(pointCur, pointBefore);
            int post_offset = (int)ChainCodeToReferencePoint(pointCur, pointAfter);

            // 毛刺点的偏差条件：方向距离 <= 1    或   方向距离 >= （7）

            // 方向判断有效性
            if (pre_offset >= 0 && pre_offset <= 7 && post_offset >= 0 && post_offset <= 7)
            {
                int distBetweenPrePost = Math.Abs(pre_offset - post_offset);
                if (distBetweenPrePost <= 1 || distBetweenPrePost >= 7)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds 2 * radius + 1 weights with sigma = radius / 1.5 (radius 3 gives sigma 2) and
        /// divides them by their sum so they add up to one; the constant factor before the
        /// exponential cancels in that step.
        /// </summary>
        private static double[] GaussianKernel(int radius)
        {
            int totalLen = radius * 2 + 1;
            double sigma = radius / 1.5;

            double[] kernel = new double[totalLen];
            double sum = 0;
            for (int i = 0; i < totalLen; ++i)
            {
                kernel[i] = Math.Exp(-(Math.Pow(i - radius, 2) / (2 * Math.Pow(sigma, 2)))) / (sigma * Math.Sqrt(2 * Math.PI));
                sum += kernel[i];
            }

            // 均值归一化
            for (int i = 0; i < totalLen; ++i)
            {
                kernel[i] /= sum;
            }

            return kernel;
        }
    }
}
