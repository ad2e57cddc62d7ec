// Plain stand-in for HOperatorSet of HalconDotNet (see HTuple.cs), with the operators that 014,
// 019 and the vision-library stand-ins call. Images keep their pixels, size and type through the
// image operators; regions and contours are pixel lists. Reading an image file hands on to
// OpenCvSharp. A deep-learning model is a small text file of "key=value" lines (type
// classification or segmentation, class_names, image_dimensions width,height,channels,
// image_range_min, image_range_max); apply_dl_model maps each pixel value through that range
// onto the classes: a classification takes the mean value of the image, a segmentation each pixel.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using OpenCvSharp;

namespace HalconDotNet
{
    public static class HOperatorSet
    {
        private sealed class Dict : Dictionary<string, object>
        {
        }

        private sealed class DlModel
        {
            public readonly Dictionary<string, HTuple> Params = new Dictionary<string, HTuple>();
        }

        private static readonly Dictionary<string, HTuple> system = new Dictionary<string, HTuple>();

        // ---- images ----

        public static void ReadImage(out HObject image, HTuple fileName)
        {
            string path = fileName.SArr[0];
            if (!File.Exists(path))
            {
                throw new HOperatorException($"read_image: file '{path}' not found");
            }
            using Mat mat = Cv2.ImRead(path, ImreadModes.Unchanged);
            if (mat.Empty() || mat.Depth() != MatType.CV_8U)
            {
                throw new HOperatorException($"read_image: cannot read '{path}'");
            }
            int w = mat.Width, h = mat.Height, n = mat.Channels();
            var row = new byte[w * n];
            var channels = Enumerable.Range(0, Math.Min(n, 3)).Select(_ => new double[w * h]).ToArray();
            for (int r = 0; r < h; r++)
            {
                Marshal.Copy(mat.Ptr(r), row, 0, row.Length);
                for (int c = 0; c < w; c++)
                {
                    for (int k = 0; k < channels.Length; k++)
                    {
                        // OpenCV keeps colour as BGR; HALCON's channels are R, G, B.
                        channels[k][r * w + c] = row[c * n + (channels.Length == 3 ? 2 - k : k)];
                    }
                }
            }
            image = new HObject(new[] { HIconic.Image(w, h, "byte", channels) });
        }

        public static void GenImage1(out HObject image, HTuple type, HTuple width, HTuple height, HTuple pixelPointer)
        {
            int w = width, h = height;
            var bytes = new byte[w * h];
            Marshal.Copy((IntPtr)pixelPointer, bytes, 0, bytes.Length);
            image = new HObject(new[] { HIconic.Image(w, h, type.SArr[0], bytes.Select(b => (double)b).ToArray()) });
        }

        public static void GenImage1Extern(out HObject image, HTuple type, HTuple width, HTuple height, HTuple pixelPointer, HTuple clearProc)
        {
            GenImage1(out image, type, width, height, pixelPointer);
        }

        public static void GenImageInterleaved(out HObject imageRGB, HTuple pixelPointer, HTuple colorFormat, HTuple originalWidth, HTuple originalHeight,
            HTuple alignment, HTuple type, HTuple imageWidth, HTuple imageHeight, HTuple startRow, HTuple startColumn, HTuple bitsPerChannel, HTuple bitShift)
        {
            string format = colorFormat.SArr[0];
            // Only the colour format and the original size are used here. HALCON also crops by
            // startRow, startColumn, imageWidth and imageHeight and honours alignment, type and
            // the bit parameters, which this stub ignores. The result here is always a byte image.
            int w = originalWidth, h = originalHeight, step = format.Length;
            var bytes = new byte[w * h * step];
            Marshal.Copy((IntPtr)pixelPointer, bytes, 0, bytes.Length);
            var channels = "rgb".Select(color => Enumerable.Range(0, w * h).Select(i => (double)bytes[i * step + format.IndexOf(color)]).ToArray()).ToArray();
            imageRGB = new HObject(new[] { HIconic.Image(w, h, "byte", channels) });
        }

        /// <summary>Each 2x2 cell of the colour filter gives its red, mean green and blue to its four pixels.</summary>
        public static void CfaToRgb(HObject cfaImage, out HObject imageRGB, HTuple cfaType, HTuple interpolation)
        {
            // The interpolation argument is ignored. Every pixel gets the colours of its own 2x2
            // cell: in a bayer_bg cell B G / G R, all four pixels get R, (G1+G2)/2 and B. HALCON
            // interpolates as that argument selects.
            HIconic cfa = Image(cfaImage);
            string cell = cfaType.SArr[0].Substring("bayer_".Length); // top row of the cell, e.g. "bg": B G / G R
            string layout = cell + (cell[0] == 'g' ? cell[1] == 'b' ? "rg" : "bg" : cell[0] == 'b' ? "gr" : "gb");
            var rgb = new[] { new double[cfa.Width * cfa.Height], new double[cfa.Width * cfa.Height], new double[cfa.Width * cfa.Height] };
            for (int r = 0; r < cfa.Height; r++)
            {
                for (int c = 0; c < cfa.Width; c++)
                {
                    int r0 = Math.Min(r & ~1, cfa.Height - 2), c0 = Math.Min(c & ~1, cfa.Width - 2);
                    double[] sum = new double[3];
                    int greens = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        double v = cfa.Channels[0][(r0 + k / 2) * cfa.Width + c0 + k % 2];
                        int color = "rgb".IndexOf(layout[k]);
                        sum[color] += v;
                        if (color == 1) greens++;
                    }
                    rgb[0][r * cfa.Width + c] = sum[0];
                    rgb[1][r * cfa.Width + c] = sum[1] / greens;
                    rgb[2][r * cfa.Width + c] = sum[2];
                }
            }
            imageRGB = new HObject(new[] { HIconic.Image(cfa.Width, cfa.Height, cfa.Type, rgb) });
        }

        public static void Compose3(HObject image1, HObject image2, HObject image3, out HObject multiChannelImage)
        {
            HIconic a = Image(image1), b = Image(image2), c = Image(image3);
            multiChannelImage = new HObject(new[] { HIconic.Image(a.Width, a.Height, a.Type, a.Channels[0], b.Channels[0], c.Channels[0]) });
        }

        /// <summary>Packs the channels into one image whose rows hold the pixels one after another.</summary>
        public static void InterleaveChannels(HObject multiChannelImage, out HObject interleavedImage, HTuple pixelFormat, HTuple rowBytes, HTuple alpha)
        {
            // rowBytes is ignored, so rows are never padded. Format letters other than r, g and b
            // take the alpha value.
            HIconic image = Image(multiChannelImage);
            string format = pixelFormat.SArr[0];
            int n = image.Width * image.Height;
            var packed = new double[n * format.Length];
            for (int i = 0; i < n; i++)
            {
                for (int k = 0; k < format.Length; k++)
                {
                    int channel = "rgb".IndexOf(format[k]);
                    packed[i * format.Length + k] = channel < 0 ? alpha.D : image.Channels[Math.Min(channel, image.Channels.Length - 1)][i];
                }
            }
            interleavedImage = new HObject(new[] { HIconic.Image(image.Width * format.Length, image.Height, "byte", packed) });
        }

        public static void GetImagePointer1(HObject image, out HTuple pointer, out HTuple type, out HTuple width, out HTuple height)
        {
            HIconic img = Image(image);
            // HALCON's get_image_pointer1 points at the image's own pixels. Here the first call
            // makes a pinned copy (floats for any type but byte), so writes through the pointer
            // never reach the channel values, and later changes to those values do not show
            // through it.
            pointer = img.Pointer();
            type = img.Type;
            width = img.Width;
            height = img.Height;
        }

        public static void GetImageSize(HObject image, out HTuple width, out HTuple height)
        {
            HIconic img = Image(image);
            width = img.Width;
            height = img.Height;
        }

        /// <summary>Bilinear resampling to the given size.</summary>
        public static void ZoomImageSize(HObject image, out HObject imageZoom, HTuple width, HTuple height, HTuple interpolation)
        {
            HIconic img = Image(image);
            int w = width, h = height;
            // The interpolation argument is ignored and the resampling is always bilinear, unlike
            // HALCON, which also offers other modes such as nearest_neighbor.
            double sx = (double)img.Width / w, sy = (double)img.Height / h;
            var channels = img.Channels.Select(src =>
            {
                var dst = new double[w * h];
                for (int r = 0; r < h; r++)
                {
                    double y = Math.Clamp((r + 0.5) * sy - 0.5, 0, img.Height - 1);
                    int y0 = (int)y, y1 = Math.Min(y0 + 1, img.Height - 1);
                    for (int c = 0; c < w; c++)
                    {
                        double x = Math.Clamp((c + 0.5) * sx - 0.5, 0, img.Width - 1);
                        int x0 = (int)x, x1 = Math.Min(x0 + 1, img.Width - 1);
                        double top = src[y0 * img.Width + x0] * (1 - (x - x0)) + src[y0 * img.Width + x1] * (x - x0);
                        double bottom = src[y1 * img.Width + x0] * (1 - (x - x0)) + src[y1 * img.Width + x1] * (x - x0);
                        double v = top * (1 - (y - y0)) + bottom * (y - y0);
                        dst[r * w + c] = img.Type == "byte" ? Math.Round(v) : v;
                    }
                }
                return dst;
            }).ToArray();
            imageZoom = new HObject(new[] { HIconic.Image(w, h, img.Type, channels) });
        }

        public static void ConvertImageType(HObject image, out HObject imageConverted, HTuple newType)
        {
            HIconic img = Image(image);
            string type = newType.SArr[0];
            var channels = img.Channels.Select(ch => type == "byte" ? ch.Select(ToByte).ToArray() : (double[])ch.Clone()).ToArray();
            imageConverted = new HObject(new[] { HIconic.Image(img.Width, img.Height, type, channels) });
        }

        public static void ScaleImage(HObject image, out HObject imageScaled, HTuple mult, HTuple add)
        {
            HIconic img = Image(image);
            double m = mult.D, a = add.D;
            var channels = img.Channels.Select(ch => ch.Select(v => img.Type == "byte" ? ToByte(v * m + a) : v * m + a).ToArray()).ToArray();
            imageScaled = new HObject(new[] { HIconic.Image(img.Width, img.Height, img.Type, channels) });
        }

        public static void CropPart(HObject image, out HObject imagePart, HTuple row, HTuple column, HTuple width, HTuple height)
        {
            HIconic img = Image(image);
            int r0 = row, c0 = column, w = width, h = height;
            var channels = img.Channels.Select(ch =>
            {
                var part = new double[w * h];
                for (int r = 0; r < h; r++)
                {
                    Array.Copy(ch, (r0 + r) * img.Width + c0, part, r * w, w);
                }
                return part;
            }).ToArray();
            imagePart = new HObject(new[] { HIconic.Image(w, h, img.Type, channels) });
        }

        // ---- regions and contours ----

        /// <summary>The pixels whose first-channel value lies in [minGray, maxGray].</summary>
        public static void Threshold(HObject image, out HObject region, HTuple minGray, HTuple maxGray)
        {
            HIconic img = Image(image);
            double min = minGray.D, max = maxGray.D;
            var points = Enumerable.Range(0, img.Width * img.Height)
                .Where(i => img.Channels[0][i] >= min && img.Channels[0][i] <= max)
                .Select(i => (i / img.Width, i % img.Width));
            region = new HObject(new[] { HIconic.Region(points) });
        }

        /// <summary>Splits each region into its 8-connected parts.</summary>
        public static void Connection(HObject region, out HObject connectedRegions)
        {
            var parts = new List<HIconic>();
            foreach (HIconic item in Regions(region))
            {
                var left = new HashSet<(int Row, int Col)>(item.Points);
                foreach (var start in item.Points)
                {
                    if (!left.Remove(start)) continue;
                    var part = new List<(int, int)> { start };
                    var stack = new Stack<(int Row, int Col)>(part);
                    while (stack.Count > 0)
                    {
                        var p = stack.Pop();
                        for (int dr = -1; dr <= 1; dr++)
                        {
                            for (int dc = -1; dc <= 1; dc++)
                            {
                                var q = (p.Row + dr, p.Col + dc);
                                if (left.Remove(q))
                                {
                                    part.Add(q);
                                    stack.Push(q);
                                }
                            }
                        }
                    }
                    parts.Add(HIconic.Region(part));
                }
            }
            connectedRegions = new HObject(parts);
        }

        public static void AreaCenter(HObject regions, out HTuple area, out HTuple row, out HTuple column)
        {
            var items = Regions(regions);
            area = HTuple.Of(items.Select(r => (long)r.Points.Length));
            row = HTuple.Of(items.Select(r => r.Points.Length == 0 ? 0 : r.Points.Average(p => p.Row)));
            column = HTuple.Of(items.Select(r => r.Points.Length == 0 ? 0 : r.Points.Average(p => p.Col)));
        }

        /// <summary>Mean and deviation of the image's first channel under each region.</summary>
        public static void Intensity(HObject regions, HObject image, out HTuple mean, out HTuple deviation)
        {
            HIconic img = Image(image);
            var values = Regions(regions).Select(r => r.Points
                .Where(p => p.Row >= 0 && p.Row < img.Height && p.Col >= 0 && p.Col < img.Width)
                .Select(p => img.Channels[0][p.Row * img.Width + p.Col]).DefaultIfEmpty(0).ToArray()).ToArray();
            mean = HTuple.Of(values.Select(v => v.Average()));
            deviation = HTuple.Of(values.Select(v => Math.Sqrt(v.Average(x => x * x) - Math.Pow(v.Average(), 2))));
        }

        /// <summary>The circle around each region, found by stepping towards its farthest pixel.</summary>
        public static void SmallestCircle(HObject regions, out HTuple row, out HTuple column, out HTuple radius)
        {
            var circles = Regions(regions).Select(r =>
            {
                if (r.Points.Length == 0) return (0.0, 0.0, 0.0);
                double cr = r.Points.Average(p => p.Row), cc = r.Points.Average(p => p.Col);
                // HALCON's smallest_circle gives the exact smallest enclosing circle. This stub
                // approximates it with 200 steps, each moving the centre 1/(i+1) of the way
                // towards the farthest pixel, so the radius can come out somewhat larger.
                for (int i = 1; i <= 200; i++)
                {
                    var far = r.Points.MaxBy(p => Math.Pow(p.Row - cr, 2) + Math.Pow(p.Col - cc, 2));
                    cr += (far.Row - cr) / (i + 1);
                    cc += (far.Col - cc) / (i + 1);
                }
                return (cr, cc, r.Points.Max(p => Math.Sqrt(Math.Pow(p.Row - cr, 2) + Math.Pow(p.Col - cc, 2))));
            }).ToArray();
            row = HTuple.Of(circles.Select(c => c.Item1));
            column = HTuple.Of(circles.Select(c => c.Item2));
            radius = HTuple.Of(circles.Select(c => c.Item3));
        }

        /// <summary>Each pixel becomes a block of scaleWidth x scaleHeight pixels.</summary>
        public static void ZoomRegion(HObject region, out HObject regionZoom, HTuple scaleWidth, HTuple scaleHeight)
        {
            double sx = scaleWidth.D, sy = scaleHeight.D;
            regionZoom = new HObject(Regions(region).Select(r => HIconic.Region(r.Points.SelectMany(p =>
                from row in Enumerable.Range((int)(p.Row * sy), Math.Max(1, (int)((p.Row + 1) * sy) - (int)(p.Row * sy)))
                from col in Enumerable.Range((int)(p.Col * sx), Math.Max(1, (int)((p.Col + 1) * sx) - (int)(p.Col * sx)))
                select (row, col)))));
        }

        /// <summary>The border pixels of each region, in order of their angle around its centre.</summary>
        public static void GenContourRegionXld(HObject regions, out HObject contours, HTuple mode)
        {
            // The mode argument is ignored. Border pixels are ordered by their angle around the
            // border's mean rather than traced along the border as HALCON does, so contours of
            // non-convex regions can zigzag.
            contours = new HObject(Regions(regions).Select(r =>
            {
                var set = new HashSet<(int, int)>(r.Points);
                var border = r.Points.Where(p => !set.Contains((p.Row - 1, p.Col)) || !set.Contains((p.Row + 1, p.Col))
                    || !set.Contains((p.Row, p.Col - 1)) || !set.Contains((p.Row, p.Col + 1))).ToList();
                double cr = border.Select(p => (double)p.Row).DefaultIfEmpty().Average(), cc = border.Select(p => (double)p.Col).DefaultIfEmpty().Average();
                border = border.OrderBy(p => Math.Atan2(p.Row - cr, p.Col - cc)).ToList();
                return new HIconic { Rows = border.Select(p => (double)p.Row).ToArray(), Cols = border.Select(p => (double)p.Col).ToArray() };
            }));
        }

        public static void GetContourXld(HObject contour, out HTuple row, out HTuple col)
        {
            HIconic xld = contour.Valid()[0];
            row = HTuple.Of(xld.Rows);
            col = HTuple.Of(xld.Cols);
        }

        // ---- object tuples ----

        public static void SelectObj(HObject objects, out HObject objectSelected, HTuple index)
        {
            HIconic[] items = objects.Valid();
            objectSelected = new HObject(index.LArr.Select(i => i >= 1 && i <= items.Length
                ? items[i - 1] : throw new HOperatorException($"select_obj: index {i} outside 1..{items.Length}")));
        }

        public static void ConcatObj(HObject objects1, HObject objects2, out HObject objectsConcat)
        {
            if (objects1 == null || objects2 == null)
            {
                throw new HOperatorException("concat_obj: iconic object not initialized");
            }
            objectsConcat = new HObject(objects1.Valid().Concat(objects2.Valid()));
        }

        // ---- dictionaries ----

        public static void CreateDict(out HTuple dictHandle)
        {
            dictHandle = new HTuple(new object[] { new Dict() });
        }

        public static void SetDictObject(HObject obj, HTuple dictHandle, HTuple key)
        {
            Handle<Dict>(dictHandle)[key.SArr[0]] = obj;
        }

        public static void SetDictTuple(HTuple dictHandle, HTuple key, HTuple tuple)
        {
            Handle<Dict>(dictHandle)[key.SArr[0]] = tuple;
        }

        public static void GetDictObject(out HObject obj, HTuple dictHandle, HTuple key)
        {
            obj = Entry(dictHandle, key) as HObject ?? throw new HOperatorException($"get_dict_object: '{key}' holds no object");
        }

        public static void GetDictTuple(HTuple dictHandle, HTuple key, out HTuple tuple)
        {
            tuple = Entry(dictHandle, key) as HTuple ?? throw new HOperatorException($"get_dict_tuple: '{key}' holds no tuple");
        }

        /// <summary>Only "keys": the keys of the dictionary.</summary>
        public static void GetDictParam(HTuple dictHandle, HTuple genParamName, HTuple key, out HTuple genParamValue)
        {
            // HALCON's get_dict_param also knows other names, such as key_exists and
            // key_data_type. This stub throws on every name but keys and ignores the key argument.
            if (genParamName.SArr[0] != "keys")
            {
                throw new HOperatorException($"get_dict_param: unknown parameter '{genParamName}'");
            }
            genParamValue = HTuple.Of(Handle<Dict>(dictHandle).Keys);
        }

        // ---- deep learning ----

        public static void SetSystem(HTuple systemParameter, HTuple value)
        {
            // Any parameter name is accepted and stored, and no operator here reads it, so
            // set_system has no effect in this stub. HALCON rejects unknown names and changes its
            // behaviour for known ones.
            system[systemParameter.SArr[0]] = value;
        }

        public static void ReadDlModel(HTuple fileName, out HTuple dLModelHandle)
        {
            string path = fileName.SArr[0];
            if (!File.Exists(path))
            {
                throw new HOperatorException($"read_dl_model: file '{path}' not found");
            }
            var model = new DlModel();
            // The file is not read as a HALCON model. Keys absent from the text file keep these
            // defaults, and each value is split at commas and parsed as an integer, a number or
            // text.
            model.Params["type"] = "classification";
            model.Params["class_names"] = new HTuple();
            model.Params["image_dimensions"] = HTuple.Of(new long[] { 64, 64, 1 });
            model.Params["image_range_min"] = -127.0;
            model.Params["image_range_max"] = 128.0;
            foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
            {
                string[] pair = line.Split('=', 2);
                model.Params[pair[0].Trim()] = HTuple.Of(pair[1].Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Parse));
            }
            dLModelHandle = new HTuple(new object[] { model });
        }

        public static void SetDlModelParam(HTuple dLModelHandle, HTuple genParamName, HTuple genParamValue)
        {
            // Any name is stored without a check, whereas HALCON rejects parameters that a model
            // does not have.
            Handle<DlModel>(dLModelHandle).Params[genParamName.SArr[0]] = new HTuple(genParamValue);
        }

        public static void GetDlModelParam(HTuple dLModelHandle, HTuple genParamName, out HTuple genParamValue)
        {
            if (!Handle<DlModel>(dLModelHandle).Params.TryGetValue(genParamName.SArr[0], out HTuple value))
            {
                throw new HOperatorException($"get_dl_model_param: unknown parameter '{genParamName}'");
            }
            genParamValue = new HTuple(value);
        }

        /// <summary>
        /// One result dictionary per sample dictionary. A pixel value v counts as
        /// f = (v - image_range_min) / (image_range_max - image_range_min) and falls in class
        /// floor(f * classes); a classification ranks the classes by their distance to the mean f.
        /// </summary>
        public static void ApplyDlModel(HTuple dLModelHandle, HTuple dLSampleBatch, HTuple outputs, out HTuple dLResultBatch)
        {
            var model = Handle<DlModel>(dLModelHandle);
            string[] classes = model.Params["class_names"].SArr;
            if (classes.Length == 0)
            {
                throw new HOperatorException("apply_dl_model: the model has no classes");
            }
            double min = model.Params["image_range_min"].D, max = model.Params["image_range_max"].D;
            double Fraction(double v) => Math.Clamp((v - min) / (max - min), 0, 1);
            int ClassOf(double f) => Math.Min((int)(f * classes.Length), classes.Length - 1);

            var results = new List<object>();
            // The outputs argument is ignored and every result is filled; in HALCON it selects
            // which outputs are computed.
            foreach (Dict sample in dLSampleBatch.Values.Cast<Dict>())
            {
                HIconic image = Image((HObject)sample["image"]);
                var result = new Dict();
                if (model.Params["type"].SArr[0] == "segmentation")
                {
                    double[] fractions = image.Channels[0].Select(Fraction).ToArray();
                    double[] ids = fractions.Select(f => (double)ClassOf(f)).ToArray();
                    double[] confidence = fractions.Select(f => 1 - Math.Abs(f * classes.Length - ClassOf(f) - 0.5)).ToArray();
                    result["segmentation_image"] = new HObject(new[] { HIconic.Image(image.Width, image.Height, "byte", ids) });
                    result["segmentation_confidence"] = new HObject(new[] { HIconic.Image(image.Width, image.Height, "real", confidence) });
                }
                else
                {
                    double f = Fraction(image.Channels[0].Average());
                    var scores = Enumerable.Range(0, classes.Length).Select(i => 1 - Math.Abs(f - (i + 0.5) / classes.Length)).ToArray();
                    var ranked = Enumerable.Range(0, classes.Length).OrderByDescending(i => scores[i]).ToArray();
                    result["classification_class_ids"] = HTuple.Of(ranked.Select(i => (long)i));
                    result["classification_class_names"] = HTuple.Of(ranked.Select(i => classes[i]));
                    result["classification_confidences"] = HTuple.Of(ranked.Select(i => scores[i] / scores.Sum()));
                }
                results.Add(result);
            }
            dLResultBatch = new HTuple(results.ToArray());
        }

        // ---- helpers ----

        private static HIconic Image(HObject obj)
        {
            // Only the first object is used, while HALCON operators work on every object of a
            // tuple.
            HIconic item = obj.Valid().FirstOrDefault();
            return item != null && item.IsImage ? item : throw new HOperatorException("the object is no image");
        }

        private static HIconic[] Regions(HObject obj)
        {
            HIconic[] items = obj.Valid();
            return items.All(i => i.IsRegion) ? items : throw new HOperatorException("the object is no region");
        }

        private static T Handle<T>(HTuple handle)
        {
            return handle.First() is T value ? value : throw new HOperatorException("invalid handle");
        }

        private static object Entry(HTuple dictHandle, HTuple key)
        {
            return Handle<Dict>(dictHandle).TryGetValue(key.SArr[0], out object value)
                ? value : throw new HOperatorException($"the dictionary has no key '{key}'");
        }

        private static double ToByte(double v)
        {
            return Math.Clamp(Math.Round(v), 0, 255);
        }

        private static object Parse(string text)
        {
            text = text.Trim();
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out long l)) return l;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double d)) return d;
            return text;
        }
    }
}
