/*
 * Pairs an event-argument class that holds an integer height with the delegate signature its
 * handlers use.
 */
namespace JallaRel.EventHandlers {
    public class HeightChangedArgs : System.EventArgs {
        public int Height { get; set; }
        public HeightChangedArgs(int height) {
            this.Height = height;
        }
    }

    public delegate void HeightChangedHandler(object sender, HeightChangedArgs e);
}
