/*
 * Contract for routine hosts: start and stop events, a progress-percent event, and a DevExpress
 * taskbar progress mode property.
 */
using DevExpress.Utils.Taskbar.Core;
using System;

namespace PeldeRex.Interfaces
{
    public interface IRoutineContainer
    {
        event EventHandler _RoutineStarted;
        event EventHandler _RoutineStopped;
        event EventHandlers.RoutineProgressPercentageChangedArgsHandler _ProgressPercentChanged;
        TaskbarButtonProgressMode _ProgressMode { get; set; }
    }
}
