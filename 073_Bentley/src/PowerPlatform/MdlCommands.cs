/*
 * Keeps a lazily built table of MDL commands, each keyed by a task ID and a command number and
 * tagged with a CommandDisposition, and answers yes/no questions about a given command. Every
 * public query goes through LookupCommand, which sorts the shared list on first use and then
 * binary-searches it with a probe holding just the task ID and number. Sorting happens once,
 * guarded by the IsSorted flag, so entries must be in InnerList before the first query. A command
 * absent from the table counts as allowed, not hidden and not privileged.
 */
using System;
using System.Collections.Generic;

namespace Bentley.PowerPlatform
   {
    public static class MdlCommands
        {
        /// <summary>
        /// Backing store for InnerList; it stays null until the property is first read.
        /// </summary>
        static List<MdlCommand> s_InnerList;

        public static List<MdlCommand> InnerList
            {
            get
                {
                // The first read builds the table; later reads return the same list instance,
                // including any entries callers have added to it through this public property.
                if (null == s_InnerList)
                    {
                    s_InnerList = new List<MdlCommand>();

                    // Entries go in unsorted, in source order; LookupCommand sorts them before its
                    // first search.
                    MdlCommand mdlCommand;
                    // Disallowed
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0000,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0100,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0200,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0300,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0400,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0500,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0600,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0700,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0800,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("ANIMATOR", 0x11E0900,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("IGEN", 0x6030110,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("MARKUP", 0x2030200,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("MARKUP", 0x2030300,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("MARKUP", 0x2030400,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("MPTOOLS", 0x1050240,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("RASTMGR", 0x3010600,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("RASTMGR", 0x3760000,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("RASTMGR", 0x3760100,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("RASTMGR", 0x3760200,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("RASTMGR", 0x3760300,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("USTN", 0x77022E00,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    mdlCommand = new MdlCommand("USTN", 0x77024B00,
                        CommandDisposition.Disallowed);
                    s_InnerList.Add(mdlCommand);
                    }
                return s_InnerList;
                }
            }

        /// <summary>
        /// Static flag, false by default; it is set once the first lookup has sorted InnerList and
        /// is never cleared here, so entries added after that are not re-sorted and a binary search
        /// may miss them.
        /// </summary>
        static bool IsSorted
            {
            get;
            set;
            }

        /// <summary>
        /// Finds the entry matching taskID and cmdNumber; it returns true and writes that entry
        /// into mdlCmd, or returns false and leaves mdlCmd as the caller passed it.
        /// </summary>
        static bool LookupCommand(ref MdlCommand mdlCmd, string taskID, int cmdNumber)
            {
            // Sort command list if it hasn't been used yet.
            if (!IsSorted)
                {
                // BinarySearch gives correct results only on a list sorted by the same default
                // ordering it uses, so this sort must run before the search.
                InnerList.Sort();
                IsSorted = true;
                }

            // Search for command with specified taskID and cmdNumber.
            int iCommand;
            // The probe sets only the two key fields; its disposition keeps its default value.
            MdlCommand mdlCommandSearch = new MdlCommand();
            mdlCommandSearch.taskID = taskID;
            mdlCommandSearch.cmdNumber = cmdNumber;
            // Returns the index of a match, or a negative number (the bitwise complement of the
            // insertion point) when nothing compares equal; with duplicate keys, any one of them
            // may be returned.
            iCommand = InnerList.BinarySearch(mdlCommandSearch);

            // Return FALSE if command was not found.
            if (iCommand < 0)
                {
                return false;
                }

            // Copy command information to target.
            MdlCommand mdlCommandTarget = InnerList[iCommand];
            mdlCmd = mdlCommandTarget;
            return true;
            }

        /// <summary>
        /// Returns false only for a listed command whose disposition is Disallowed; for example
        /// ("ANIMATOR", 0x11E0000) gives false, while a task and number pair not in the table gives
        /// true.
        /// </summary>
        public static bool IsCommandAllowed(string taskID, int cmdNumber)
            {
            // If command not found, assume command is allowed.
            bool retVal;
            MdlCommand mdlCommand = new MdlCommand();
            if (LookupCommand(ref mdlCommand, taskID, cmdNumber))
                {
                retVal = (mdlCommand.cmdDisposition != CommandDisposition.Disallowed);
                }
            else
                {
                retVal = true;
                }
            return retVal;
            }

        /// <summary>
        /// Unlike IsCommandAllowed, a command missing from the table yields false here, so an
        /// unknown command is treated as neither hidden nor disallowed.
        /// </summary>
        public static bool IsCommandHiddenOrDisallowed(string taskID, int cmdNumber)
            {
            bool retVal;
            MdlCommand mdlCommand = new MdlCommand();
            if (LookupCommand(ref mdlCommand, taskID, cmdNumber))
                {
                CommandDisposition cmdDisp = mdlCommand.cmdDisposition;
                retVal = (cmdDisp == CommandDisposition.Hidden ||
                    cmdDisp == CommandDisposition.Disallowed);
                }
            else
                {
                retVal = false;
                }
            return retVal;
            }

        /// <summary>
        /// True only for a listed command marked Hidden; the built-in entries are all Disallowed,
        /// so this returns false unless callers have added Hidden entries through InnerList.
        /// </summary>
        public static bool IsCommandHidden(string taskID, int cmdNumber)
            {
            bool retVal;
            MdlCommand mdlCommand = new MdlCommand();
            if (LookupCommand(ref mdlCommand, taskID, cmdNumber))
                {
                retVal = (mdlCommand.cmdDisposition == CommandDisposition.Hidden);
                }
            else
                {
                retVal = false;
                }
            return retVal;
            }

        /// <summary>
        /// True only for a listed command marked Privileged; as with IsCommandHidden, none of the
        /// built-in entries qualify.
        /// </summary>
        public static bool IsCommandPrivileged(string taskID, int cmdNumber)
            {
            bool retVal;
            MdlCommand mdlCommand = new MdlCommand();
            if (LookupCommand(ref mdlCommand, taskID, cmdNumber))
                {
                retVal = (mdlCommand.cmdDisposition == CommandDisposition.Privileged);
                }
            else
                {
                retVal = false;
                }
            return retVal;
            }
        }
   }
