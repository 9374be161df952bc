/*
 * Converts TimeSpan to and from a JSON string in TimeSpan's default text format, which Parse reads
 * back. A null or malformed string makes Read throw.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Obdero.Client.Infrastructure.Extensions;

internal class TimeSpanJsonConverter : JsonConverter<TimeSpan>
{
    public override TimeSpan Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
    {
        return TimeSpan.Parse(reader.GetString());
    }
    public override void Write(Utf8JsonWriter writer, TimeSpan value, JsonSerializerOptions options)
    {
        writer.WriteStringValue(value.ToString());
    }
}
