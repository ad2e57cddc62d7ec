/*
 * linq2db row in the LoggerSettingsEntity table, keyed by a target name, with settings kept as
 * JSON in Data. SettingsRepository uses the names builtin, elastic and syslog. ToDbConverter
 * serializes an object into a row, and FromDbConverter reads it back.
 */
using LinqToDB.Mapping;

namespace AI.Enterprise.Configuration.Settings;

[Table(Name= "LoggerSettingsEntity")]
public sealed class DbLoggerSettingsEntity
{
    [PrimaryKey, Column]
    public string? Target { get; set; }
    
    [Column(DataType = LinqToDB.DataType.Json)]
    public string? Data { get; set; }
    
    public T? FromDbConverter<T>() => FromDbConverter<T>(this);

    public static T? FromDbConverter<T>(DbLoggerSettingsEntity x) => Helpers.EntitySerializerJson.Deserialize<T>(x.Data!);

    public static DbLoggerSettingsEntity ToDbConverter<T>(T x, string target) => new()
    {
        Data = Helpers.EntitySerializerJson.Serialize(x),
        Target = target
    };
}
