/*
 * Base for handlers. Subclasses store their own group and override Execute; calling the base
 * Execute throws NotImplementedException.
 */
using System;
using taltaVel.Utilities.Launcher.CommandGroups;

namespace taltaVel.Utilities.Launcher.CommandHandlers
{
    public abstract class CommandHandlerBase : ICommandHandler
    {
        public abstract ICommandGroup CommandGroup { get; set; }

        public virtual void Execute(ref object commandData)
        {
            throw new NotImplementedException();
        } 
    }
}
