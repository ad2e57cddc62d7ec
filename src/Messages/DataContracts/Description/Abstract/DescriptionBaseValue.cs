/*
 * Header and Description sit at MessagePack keys 0 and 1, and subclasses go on from 2. Keys, not
 * names, identify fields, so changing them breaks reading stored data.
 */
using MessagePack;

namespace Messages.DataContracts.Description.Abstract
{
    /// <summary>
    /// Localized text of an issue description.
    /// </summary>
    [MessagePackObject(false)]
    public abstract class DescriptionBaseValue
    {
        protected DescriptionBaseValue(string header, string description)
        {
            Header = header;
            Description = description;
        }

        [Key(0)]
        public string Header { get; set; }

        [Key(1)]
        public string Description { get; set; }
    }
}
