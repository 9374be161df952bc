/*
 * Describes one custom-field definition under snake_case contract names: its numeric id, display
 * name, value type and the resource type it applies to.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace VELVATRO.DTO.BaseCRM
{
    [DataContract(Name = "custom_field")]
    public class CustomField {

        [DataMember(Name = "id")]
        public int ID { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "resource_type")]
        public string ResourceType { get; set; }
    }
}
