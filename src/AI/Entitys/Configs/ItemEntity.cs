using System.Xml.Serialization;

namespace AI.Entitys.Configs
{
    /// <summary>
    /// One editable setting of the inspection station: the settings item of the cameras
    /// (AI.Cameras.Entitys.ItemEntity) under the name the screens import. Its XML name differs
    /// from the cameras' one, which XmlSerializer needs.
    /// </summary>
    [XmlType("SettingItem")]
    public class ItemEntity : AI.Cameras.Entitys.ItemEntity
    {
    }
}
