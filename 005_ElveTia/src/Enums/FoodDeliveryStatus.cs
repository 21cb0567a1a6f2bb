/*
 * Stages of an ordered food item, with Unknown at -1 and the others numbered from 0.
 */
namespace ElveTia.Enums
{
    public enum FoodDeliveryStatus
    {
        /// <summary>
        /// At -1, Unknown differs from default(FoodDeliveryStatus), which is Ordered (0).
        /// </summary>
        Unknown = -1,
        Ordered = 0,
        SentToKitchen = 1,
        Preparing = 2,        //hazirlaniyor
        Ready = 3,            //hazir
        Delivered = 4,        //teslim edildi
        CallForWaiter = 5,
        Reserved = 6,
    }
}
