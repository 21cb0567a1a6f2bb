/*
 * Holds the table id and change type of an open-table-count change, plus the args class given to
 * event handlers.
 */
#region Using Directives



#endregion

namespace ElveTia
{
    /// <summary>
    /// Outgoing commands send (0, ChangeType.Unkown) as a placeholder body.
    /// </summary>
    public class RestaurantOpenTableCountChangedMessage
    {
        public RestaurantOpenTableCountChangedMessage(int tableId, ChangeType changeType)
        {
            this.TableId = tableId;
            this.ChangeType = changeType;
        }
        public int TableId { get; set; }
        public ChangeType ChangeType { get; set; }
    }
    /// <summary>
    /// The setters are private because one instance is passed to every handler in turn.
    /// </summary>
    public class RestaurantOpenTableCountChangedArgs
    {

        public RestaurantOpenTableCountChangedArgs(int tabaleId, ChangeType changeType)
        {
            TableId = tabaleId;
            ChangeType = changeType;
        }

        public int TableId { get; private set; }
        public ChangeType ChangeType { get; private set; }
    }
}
