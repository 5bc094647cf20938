/*
 * The server's reply that carries the user's details.
 */
using System.Runtime.Serialization;
using RALVEBEX.Models;

namespace RALVEBEX.Common
{
    [DataContract]
    public class UserDetailsResponse
    {
        [DataMember]
        public int code;

        [DataMember]
        public string message;

        [DataMember]
        public UserDetails data;
    }
}
