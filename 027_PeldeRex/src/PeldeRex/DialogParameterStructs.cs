/*
 * Three header classes each describe one sent email, letter or SMS through IFollowUpHeader,
 * holding a send date and recipient details. Their string properties start as empty strings, so
 * they are not null after construction.
 */
using Newtonsoft.Json;

namespace PeldeRex {
   public class EmailHeaderStruct : IFollowUpHeader {
      public DateTime SendDate { get; set; }
      public string FromName { get; set; } = "";
      public string FromEmailAddress { get; set; } = "";
      public string ToEmailAddress { get; set; } = "";
      public string ToFullName { get; set; } = "";

      /// <summary>
      /// SendDateStr is computed from SendDate with the resource long-date format and is left out
      /// of JSON, so only SendDate is stored; its empty setter discards any assigned value.
      /// </summary>
      [JsonIgnore]
      public string SendDateStr { get => SendDate.ToString(Properties.Resources.MyLongDateFormat); set { } }

      public EmailHeaderStruct() {
      }
   }
   public class LetterHeaderStruct : IFollowUpHeader {
      public string ToAddress { get; set; } = "";
      public DateTime SendDate { get; set; }
      public string ToFullName { get; set; } = "";
      [JsonIgnore]
      public string SendDateStr { get => SendDate.ToString(Properties.Resources.MyLongDateFormat); set { } }

      public LetterHeaderStruct() {
      }

   }
   public class SMSHeaderStruct : IFollowUpHeader {
      public DateTime SendDate { get; set; }
      public string ToFullName { get; set; } = "";
      public string ToMobileNumber { get; set; } = "";
      [JsonIgnore]
      public string SendDateStr { get => SendDate.ToString(Properties.Resources.MyLongDateFormat); set { } }

      public SMSHeaderStruct() {
      }
   }
}
