/*
 * Holds the camera list that is saved as XML, kept as two lists that run in parallel: AddCamera
 * and Remove change both together, so CameraTypes[i] is always the type name of Cameras[i].
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace AI.Cameras.Entitys
{
    /// <summary>
    /// 相机整体配置文件
    /// </summary>
    public class CameraConfigEntity
    {
        public void AddCamera(CameraParamEntity camera)
        {
            Cameras.Add(camera);
            CameraTypes.Add(camera.Type.FullName);
        }

        public void Remove(CameraParamEntity camera)
        {
            // The index found in Cameras is also used to remove from CameraTypes, which keeps the
            // pairs aligned; a camera that is not in the list changes nothing.
            var index = Cameras.FindIndex(o => o.Equals(camera));
            if (index >= 0)
            {
                Cameras.RemoveAt(index);
                CameraTypes.RemoveAt(index);
            }
        }

        /// <summary>
        /// 相机参数
        /// </summary>
        [XmlArray]
        public List<CameraParamEntity> Cameras = new List<CameraParamEntity>();
        /// <summary>
        /// 相机类型
        /// </summary>
        [XmlArray]
        public List<string> CameraTypes = new List<string>();

    }



}
