/*
 * Holds an activity's id, its lifetime and an optional scan result id. MessagePack stores them
 * under integer keys 0 to 2, and Json.NET rebuilds the object through the three-argument
 * constructor.
 */
using MessagePack;
using Newtonsoft.Json;
using System;

namespace AI.Enterprise.Contracts.Model
{
    [MessagePackObject]
    public class ActivityData
    {
        [Key(0)]
        public Guid Id { get; }
        [Key(1)]
        public TimeSpan LifeTime { get; }
        [Key(2)]
        public Guid? ScanResultId { get; set; }

        /// <summary>
        /// The second argument becomes LifeTime, and ScanResultId starts as null.
        /// </summary>
        public ActivityData(Guid id, TimeSpan timeout) : this(id, timeout, null) { }

        [JsonConstructor]
        [SerializationConstructor]
        public ActivityData(Guid id, TimeSpan lifeTime, Guid? scanResultId)
        {
            Id = id;
            LifeTime = lifeTime;
            ScanResultId = scanResultId;
        }
    }
}
