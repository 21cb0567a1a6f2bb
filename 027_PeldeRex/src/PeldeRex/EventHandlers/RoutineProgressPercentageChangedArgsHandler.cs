/*
 * Delegate behind IRoutineContainer's _ProgressPercentChanged event, carrying
 * RoutineProgressPercentageChangedArgs.
 */
namespace PeldeRex.EventHandlers
{
    public delegate void RoutineProgressPercentageChangedArgsHandler(object sender, RoutineProgressPercentageChangedArgs e);
}
