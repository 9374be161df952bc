/*
 * Models a paged envelope of the form {"items":[{"data":...,"meta":{"type":...,"count":...}}]},
 * where T is the record type such as Contact, User or Deal.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace VELVATRO.DTO
{
    [DataContract]
    public class Items<T>
    {
        [DataMember(Name = "items")]
        public List<Body<T>> Record { get; set; }
    }

    [DataContract]
    public class Body<T>
    {
        [DataMember(Name = "data")]
        public T Data { get; set; }

        [DataMember(Name = "meta")]
        public Meta Meta { get; set; }
    }

    [DataContract]
    public class Meta
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// Count binds as a string, not a number.
        /// </summary>
        [DataMember(Name = "count")]
        public string Count { get; set; }

        /// <summary>
        /// Types is a nested enum naming contact, user and deal; it is not a DataMember of Meta.
        /// </summary>
        public enum Types
        {
            contact,
            user,
            deal
        }
    }
}
