/*
 * Id and name pair with a Selected flag that starts as false.
 */
namespace Common_AppLayer
{
    public class SelectableSelectItem
    {
        public int Id { get; set; }

        public string Name
        { get; set; } = "";

        public bool Selected
        { get; set; } = false;
    }
}
