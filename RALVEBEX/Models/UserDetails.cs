/*
 * The user's details as the server gives them.
 */
using System.Runtime.Serialization;

namespace RALVEBEX.Models
{
    [DataContract]
    public class UserDetails
    {
        [DataMember]
        public string userId;

        [DataMember]
        public string birthday;

        [DataMember]
        public string details;

        [DataMember]
        public string picUrl;
    }
}
