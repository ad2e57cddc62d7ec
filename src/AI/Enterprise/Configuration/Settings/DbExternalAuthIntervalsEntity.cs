/*
 * linq2db row in the ExternalAuthIntervalsEntity table, keyed by a Guid, with a settings object
 * kept as JSON text in Data. ToDbConverter serializes an object into a new row for the given id,
 * and FromDbConverter deserializes Data back to the requested type.
 */
using LinqToDB.Mapping;

namespace AI.Enterprise.Configuration.Settings;

[Table(Name = "ExternalAuthIntervalsEntity")]
public sealed class DbExternalAuthIntervalsEntity
{
    [Column, PrimaryKey]
    public Guid Id { get; set; }
    
    [Column(DataType = LinqToDB.DataType.Json)]
    public string? Data { get; set; }

    public T? FromDbConverter<T>() => FromDbConverter<T>(this);

    public static T? FromDbConverter<T>(DbExternalAuthIntervalsEntity x) => Helpers.EntitySerializerJson.Deserialize<T>(x.Data!);

    public static DbExternalAuthIntervalsEntity ToDbConverter<T>(T x, Guid id) => new()
    {
        Id = id,
        Data = Helpers.EntitySerializerJson.Serialize(x)
    };
}
