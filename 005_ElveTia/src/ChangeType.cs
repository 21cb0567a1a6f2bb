 

/*
 * Lists the kinds of order-line change. Unkown (0) fills the placeholder messages that commands
 * send.
 */
namespace ElveTia
{
    public enum ChangeType
    {
        Unkown =0 ,
        Add = 1,
        Edit = 2, 
        Delete = 3
    } 
}
