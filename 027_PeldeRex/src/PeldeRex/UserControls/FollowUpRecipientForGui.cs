/*
 * Holds a contact's name and address and joins them for display, e.g. "A" and "b" give "A<b>".
 */
namespace PeldeRex.UserControls
{
    /// <summary>
    /// 联系人信息
    /// </summary>
    public class FollowUpRecipientForGui
    {
        public string Name { get; set; } = "";
        public string Address { get; set; } = "";
        public FollowUpRecipientForGui()
        { 
        }
        /// <summary>
        /// The setter discards its value, so the text is always rebuilt from Name and Address.
        /// </summary>
        public string NameAddress
        {
            get 
            { 
                return Name + "<" + Address + ">";} 
            set
            {
            }
        }
    }
}
