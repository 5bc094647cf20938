/*
 * A server reply whose data is a single string, such as the link of an uploaded file.
 */
using System.Runtime.Serialization;

namespace RALVEBEX.Common
{
    [DataContract]
    public class SimpleResponseStringData
    {
        [DataMember]
        public int code;

        [DataMember]
        public string message;

        [DataMember]
        public string data;
    }
}
