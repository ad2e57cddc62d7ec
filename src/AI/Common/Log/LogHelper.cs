/*
 * Writes timestamped text entries into per-level, per-day log files in an AILogs folder under the
 * application base directory, and saves debug images into an AIDebugImages folder there.
 * Everything is static: the public level methods check the EnableLogWrite switch and pass to Log,
 * which creates the folder, renews the file names when due and then appends through WriteLog. Both
 * switches start off, so nothing is written until a caller turns them on. The base folder is read
 * once, when the class is first used.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace AI.Common.Log
{
    /// <summary>
    /// 日志打印辅助
    /// </summary>
    public class LogHelper
    {
        /// <summary>
        /// Runs once, from the logHelper initializer, and is the only place _folder is set.
        /// </summary>
        private LogHelper()
        {
            _folder = AppDomain.CurrentDomain.BaseDirectory;
        }

        private static LogHelper logHelper = new LogHelper();

        private static volatile object _logLocker = new object();
        private static volatile object _errorLogLocker = new object();
        private static volatile object _warnLogLocker = new object();
        private static volatile object _infoLogLocker = new object();

        /// <summary>
        /// File names stay empty until the first Log call fills them in.
        /// </summary>
        private static string _errorLogFileName = string.Empty;
        private static string _warnLogFileName = string.Empty;
        private static string _infoLogFileName = string.Empty;

        /// <summary>
        /// Starts at DateTime.MinValue, so the first Log call always sees at least one day elapsed
        /// and sets all three file names before writing.
        /// </summary>
        private static DateTime _starTime;
        /// <summary>
        /// Has no initializer of its own, so the value the constructor stores during logHelper's
        /// initialization is not overwritten by later static initializers.
        /// </summary>
        private static string _folder;
        private const string LOG_FOLDER_NAME = "AILogs";
        private const string DEBUG_IMAGE_FOLDER_NAME = "AIDebugImages";
        private static volatile bool _enableLogWrite = false;
        private static volatile bool _enableDebugImageWrite = false;

        /// <summary>
        /// 是否打开日志写入
        /// </summary>
        public static bool EnableLogWrite
        {
            get
            {
                return _enableLogWrite;
            }
            set 
            {
                _enableLogWrite = value;
            }
        }

        /// <summary>
        /// 是否打开调试图片写入
        /// </summary>
        public static bool EnableDebugImageWrite
        {
            get
            {
                return _enableDebugImageWrite;
            }
            set
            {
                _enableDebugImageWrite = value;
            }
        }

        /// <summary>
        /// 写入信息日志
        /// </summary>
        /// <param name="msgs">信息</param>
        public static void InfoLog(params string[] msgs)
        {
            if (!_enableLogWrite)
            {
                return;
            }
            Log(EnumLogType.InfoLog, msgs);
        }

        /// <summary>
        /// 写入警告日志
        /// </summary>
        /// <param name="msgs">警告</param>
        public static void WarnLog(params string[] msgs)
        {
            if (!_enableLogWrite)
            {
                return;
            }
            Log(EnumLogType.WarnLog, msgs);
        }

        /// <summary>
        /// 写入错误日志
        /// </summary>
        /// <param name="msgs">错误信息</param>
        public static void ErrorLog(params string[] msgs)
        {
            if (!_enableLogWrite)
            {
                return;
            }
            Log(EnumLogType.ErrorLog, msgs);
        }

        /// <summary>
        /// 写入严重错误日志
        /// </summary>
        /// <param name="msgs">严重错误信息</param>
        public static void FatalLog(params string[] msgs)
        {
            if (!_enableLogWrite)
            {
                return;
            }
            Log(EnumLogType.FatalLog, msgs);
        }

        /// <summary>
        /// Builds one entry from the parts and appends it to the file for its level; fatal entries
        /// share the error file with error entries.
        /// </summary>
        private static void Log(EnumLogType ltype, params string[] logs)
        {
            string logDir = Path.Combine(_folder , LOG_FOLDER_NAME);
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }

            DateTime now = DateTime.Now;

            // 分天存储日志
            if ((now - _starTime).TotalDays >= 1)
            {
                lock (_errorLogLocker)
                {
                    _errorLogFileName = Path.Combine(logDir, now.ToString("yyyyMMdd") + "_error.log");
                }
                lock (_warnLogLocker)
                {
                    _warnLogFileName = Path.Combine(logDir, now.ToString("yyyyMMdd") + "_warn.log");
                }
                lock (_infoLogLocker)
                {
                    _infoLogFileName = Path.Combine(logDir, now.ToString("yyyyMMdd") + "_info.log");
                }

                _starTime = now;
            }

            // The entry starts with the date, the time and five fraction digits followed by a
            // space, then the parts joined by newlines.
            string joinstr = DateTime.Now.ToString("yyyyMMdd_hhmmss_fffff ") + string.Join("\n", logs);
            // Writes for every level lock _infoLogLocker, so only one of these appends runs at a
            // time.
            switch (ltype)
            {
                case EnumLogType.InfoLog:
                    {
                        lock (_infoLogLocker)
                        {
                            WriteLog(_infoLogFileName, joinstr);
                        }
                    }
                    break;
                case EnumLogType.WarnLog:
                    {
                        lock (_infoLogLocker)
                        {
                            WriteLog(_warnLogFileName, joinstr);
                        }
                    }
                    break;
                case EnumLogType.ErrorLog:
                    {
                        lock (_infoLogLocker)
                        {
                            WriteLog(_errorLogFileName, joinstr);
                        }
                    }
                    break;
                case EnumLogType.FatalLog:
                    {
                        lock (_infoLogLocker)
                        {
                            WriteLog(_errorLogFileName, joinstr);
                        }
                    }
                    break;
                // Any other level value writes nothing.
                default:
                    return;
            }
        }

        /// <summary>
        /// Opens the file in append mode with the system default encoding, creating it if it is
        /// missing, and adds an empty line after each entry so entries stay separated.
        /// </summary>
        private static void WriteLog(string fileName, string msg)
        {
            StreamWriter sw = new StreamWriter(fileName, true, System.Text.Encoding.Default);
            sw.WriteLine(msg);
            sw.WriteLine(string.Empty);
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Does nothing unless EnableDebugImageWrite is set; the actual writing is left to
        /// RawImage.SaveRawImageIntoFile.
        /// </summary>
        public static void SaveDebugImages(RawImage image, string imageNamePrefix)
        {
            if (!_enableDebugImageWrite)
            {
                return;
            }

            string logDir = Path.Combine(_folder, DEBUG_IMAGE_FOLDER_NAME);
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }

            // The name is the prefix, an underscore and a 24-hour timestamp down to
            // ten-thousandths of a second.
            string imageFileName = imageNamePrefix + "_" + DateTime.Now.ToString("yyyyMMdd_HHmm_ssffff");
            string imageFilePath = Path.Combine(logDir, imageFileName + ".txt");
            RawImage.SaveRawImageIntoFile(image, imageFilePath);
        }


    }
}
