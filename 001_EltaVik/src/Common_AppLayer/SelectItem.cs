/*
 * Simple pair of an id and a name, where Name starts as an empty string.
 */
namespace Common_AppLayer
{
    public class SelectItem
	{
		public int Id { get; set; }

        public string Name
        { get; set; } = "";
    }
}
