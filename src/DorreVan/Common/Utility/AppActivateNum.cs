/*
 * Combinable activation flags; ShutDownRunningInstance is zero, so it sets no bit.
 */
namespace DorreVan.Common.Utility
{
    using System;
    using System.Runtime.CompilerServices;

    [Flags]
    public enum AppActivateNum
    {
        ActivateDefaultPillar = 2,
        ActivatePreference = 4,
        ActivateRunningInstance = 1,
        ShutDownRunningInstance = 0
    }
}
