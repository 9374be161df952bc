/*
 * Declares IUser with an id, name and email, and a User data contract that implements it along
 * with IUnique and adds role, status, timestamps and a confirmed flag.
 */
using System.Runtime.Serialization;

namespace VELVATRO.DTO
{
    public interface IUser
    {
        long? ID { get; set; }
        string Name { get; set; }
        string Email { get; set; }
    }

    /// <summary>
    /// User's data contract carries the name "contact", the same as Contact's, while its members
    /// keep their own wire names.
    /// </summary>
    [DataContract(Name = "contact")]
    public class User : IUnique, IUser
    {
        [DataMember(Name = "id")]
        public long? ID { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "email")]
        public string Email { get; set; }

        [DataMember(Name = "role")]
        public string Role { get; set; }

        [DataMember(Name = "status")]
        public string Status { get; set; }

        /// <summary>
        /// The timestamps are strings, so any date parsing is left to callers.
        /// </summary>
        [DataMember(Name = "created_at")]
        public string CreatedDateTimeUTC { get; set; }

        [DataMember(Name = "updated_at")]
        public string ModifiedDateTimeUTC { get; set; }

        /// <summary>
        /// Confirmed is a non-nullable bool, so a payload without it binds as false.
        /// </summary>
        [DataMember(Name = "confirmed")]
        public bool Confirmed { get; set; }

    }
}
