// Builds LOCALEBIN.<lang> (the table AssemblyLocalizationResourcesProvider reads: a MessagePack
// string dictionary with LZ4 block compression) from its JSON source beside it:
//   dotnet run --file src/AI/Localization/Resources/make-localebin.cs -- src/AI/Localization/Resources/LOCALEBIN.EN.json
#:package MessagePack
using System.Text.Json;
using MessagePack;

var table = JsonDocument.Parse(File.ReadAllText(args[0])).RootElement.EnumerateObject().ToDictionary(x => x.Name, x => x.Value.GetString());
var options = MessagePackSerializer.DefaultOptions.WithCompression(MessagePackCompression.Lz4Block);
File.WriteAllBytes(Path.ChangeExtension(args[0], null), MessagePackSerializer.Serialize<IReadOnlyDictionary<string, string>>(table, options));
