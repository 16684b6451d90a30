/*
 * Gives every command group an abstract name that resolvers and handlers match on.
 */
using System;

namespace taltaVel.Utilities.Launcher.CommandGroups
{
    public abstract class CommandGroupBase : ICommandGroup
    {
        public abstract String CommandGroupName { get; }
    }
}
