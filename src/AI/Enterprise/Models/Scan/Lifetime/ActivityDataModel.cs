/*
 * Holds an activity id and lifetime plus a settable scan result id; Newtonsoft and MessagePack
 * both build it through the three-argument constructor.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Models.Scan.Lifetime
{
    [MessagePackObject(false)]
    public class ActivityDataModel
    {
        /// <summary>
        /// Integer keys make MessagePack write an array in key order, so changing an index breaks
        /// existing payloads.
        /// </summary>
        [Key(0)]
        public Guid Id { get; }

        [Key(1)]
        public TimeSpan LifeTime { get; }

        [Key(2)]
        public Guid? ScanResultId { get; set; }

        /// <summary>
        /// Leaves ScanResultId null.
        /// </summary>
        public ActivityDataModel(Guid id, TimeSpan timeout)
            : this(id, timeout, default)
        { }

        [JsonConstructor]
        [SerializationConstructor]
        public ActivityDataModel(
            Guid id,
            TimeSpan lifeTime,
            Guid? scanResultId)
        {
            Id = id;
            LifeTime = lifeTime;
            ScanResultId = scanResultId;
        }
    }
}
