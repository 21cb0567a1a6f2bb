/*
 * Short contact record: id, name, email, telephone, mobile, image bytes and three flags marking
 * reservations against SMS, email and calls. The strings start empty and the image starts as a
 * zero-length array, rather than null.
 */
using Common_Extensions.Conversions;

namespace Common_AppLayer
{
    public class ShortContactInfoIntroduction
    {
        public int Id { get; set; }

        public string Name 
        { get; set; } = "";

        public string Email
        { get; set; } = "";

        public string Telephone
        { get; set; } = "";

        public string Mobile
        { get; set; } = "";

        public byte[] _Image 
        { get; set; } = new byte[0];

        public bool ReservedAgainstSMS { get; set; }

        public bool ReservedAgainstEmail { get; set; }

        public bool ReservedAgainstCalls { get; set; }
    }
}
