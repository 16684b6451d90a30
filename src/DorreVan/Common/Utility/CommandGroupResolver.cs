/*
 * Picks a command group from the trimmed first element of an array, or from the ToString text of
 * other data. The group tests run in a fixed order and the first one that passes wins, so text
 * passing several tests gets the earliest group. Text passing none falls back to the EXE group.
 */
using System;
using DorreVan.Common.Utility.CommandGroups;

namespace DorreVan.Common.Utility
{
    public class CommandGroupResolver
    {
        public ICommandGroup Resolve(ref object commandData)
        {
            ULUtilities.ConvertToArrayIfList(ref commandData);
            string protocolString = null;


            // Only element 0 decides the group; later elements are ignored here.
            if (commandData is string[])
            {
                string[] cData = commandData as string[];
                protocolString = cData[0];
            }
            else
            {
                protocolString = commandData.ToString();
            }

            protocolString = protocolString.Trim();

            if (ULUtilities.IsHLPGroup(protocolString))
            {
                return new HlpCommandGroup();
            }

            if (ULUtilities.IsHLPSearchGroup(protocolString))
            {
                return new HlpSearchCommandGroup();
            }

            if (ULUtilities.IsWebSearchGroup(protocolString))
            {
                return new WebSearchCommandGroup();
            }

            if (ULUtilities.IsECCategoryGroup(protocolString))
            {
                return new ECCategoryCommandGroup();
            }

            if(ULUtilities.IsWebUrlGroup(protocolString))
            {
                return new WebUrlCommandGroup();
            }

            return new ExeCommandGroup();
        }
    }
}
