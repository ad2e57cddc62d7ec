/*
 * linq2db row in the ProxySettingsEntity table, keyed by a Guid, with proxy settings kept as JSON
 * in Data. ToDbConverter serializes an object into a row for the given id, and FromDbConverter
 * deserializes Data back.
 */
using LinqToDB.Mapping;

namespace AI.Enterprise.Configuration.Settings;

[Table(Name = "ProxySettingsEntity")]
public sealed class DbProxySettingsEntity
{
    [PrimaryKey, Column]
    public Guid Id { get; set; }
    
    [Column(DataType = LinqToDB.DataType.Json)]
    public string? Data { get; set; }

    public T? FromDbConverter<T>() => FromDbConverter<T>(this);

    public static T? FromDbConverter<T>(DbProxySettingsEntity x) => Helpers.EntitySerializerJson.Deserialize<T>(x.Data!);

    public static DbProxySettingsEntity ToDbConverter<T>(T x, Guid id) => new()
    {
        Id = id,
        Data = Helpers.EntitySerializerJson.Serialize(x)
    };
}
