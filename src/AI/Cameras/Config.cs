/*
 * Holds the camera setup in the static CameraConfig and stores it as XML. SaveConfig writes the
 * list of type names to Config/CameraTypes.xml, then writes each camera to
 * Config/Cameras/CameraN.xml, numbered from 1 in list order. ReadConfig reads the names back and
 * matches each one to a class from GetCameras by full name. It then loads the file with the same
 * position as that type and adds the result to CameraConfig. The Nth type name is paired with
 * CameraN.xml, so CameraTypes and Cameras must stay in the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using AI.Tools;
using static AI.Tools.XMLOperate;
using AI.Cameras.Entitys;


namespace AI.Cameras
{
    /// <summary>
    /// 相机类配置
    /// </summary>
    class Config
    {
        /// <summary>
        /// 文件目录
        /// </summary>
        static string Folder = "Config/";

        /// <summary>
        /// 配置文件
        /// </summary>

        static string ConfigFile = "CameraTypes.xml";

        /// <summary>
        /// 获取全部相机类型
        /// </summary>
        public static Type[] GetCameras()
        {
            // Only classes in the assembly of ICameraParamEntity that implement it qualify.
            // Interfaces are dropped by IsClass, and names ending in "Base" are dropped, ignoring
            // case, so a class named CameraParamEntityBase is excluded.
            return Assembly.GetAssembly(typeof(Entitys.ICameraParamEntity)).GetTypes().Where(t => typeof(Entitys.ICameraParamEntity).IsAssignableFrom(t) && t.IsClass & !t.Name.EndsWith("Base", StringComparison.CurrentCultureIgnoreCase)).ToArray();
        }

        /// <summary>
        /// 相机配置信息
        /// </summary>
        public static AI.Cameras.Entitys.CameraConfigEntity CameraConfig = new Entitys.CameraConfigEntity();

        /// <summary>
        /// 保存配置
        /// </summary>
        public static void SaveConfig()
        {
            XMLOperate.SaveToXml(Folder + ConfigFile, CameraConfig.CameraTypes);
            int index = 1;
            foreach (var item in CameraConfig.Cameras)
            {
                XMLOperate.SaveToXml(string.Format("{0}Cameras/Camera{1}.xml",Folder, index++), item,item.Type);
            }
        }

        /// <summary>
        /// 读取配置
        /// </summary>
        public static void ReadConfig()
        {
            XMLOperate.LoadFromXml(Folder + ConfigFile, out List<string> types);
            // When no type list is loaded, no camera is added.
            if (types == null)
                return;
            var ts = Config.GetCameras();
            int index = 1;
            foreach (var item in types)
            {
                // An unknown type name is skipped, but index still advances so each type keeps
                // its own numbered file.
                var t = ts.FirstOrDefault((o) => o.FullName == item);
                var file = string.Format("{0}Cameras/Camera{1}.xml", Folder, index++);
                if (t != null)
                {
                    // The loaded object is added only if it is a CameraParamEntity; a failed load
                    // or any other type is skipped.
                    if (XMLOperate.LoadFromXml(file, t) is AI.Cameras.Entitys.CameraParamEntity c)
                    {
                        CameraConfig.AddCamera(c);
                    }
                }
            }
        }
    }
}
