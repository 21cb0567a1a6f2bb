using EltaVik.Interfaces;
using System;

namespace PeldeRex.EventHandlers
{
    /// <summary>
    /// Payload of EntityFoundHandler: the entity that was found and its id.
    /// </summary>
    public class EntityFoundArgs : EventArgs
    {
        public IBaseClass FoundEntity { get; private set; }
        public int Id { get; private set; }

        public EntityFoundArgs(IBaseClass foundEntity, int id)
        {
            FoundEntity = foundEntity;
            Id = id;
        }
    }
}
