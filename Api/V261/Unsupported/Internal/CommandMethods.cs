/*
 * Exposes UI command details to the API: the journal flag, component types, comment, help id,
 * ribbon placement and the whole ribbon layout. CommandMethods forwards each call to a lazily
 * created CommandMethodsStatic. That class unwraps the API Command to its native UICommand and
 * runs the work through Result or Execute. The flag, component and ribbon queries run on the main
 * thread, while the comment and help id reads run on any thread. Ribbon placement is looked up in
 * a map of command names to locations, read once from the main form and cached. SetHelpId runs
 * directly on the calling thread.
 */
using System;
using OblaLio.UICommands;
using OblaLio.UserInterface;
using System.Collections.Generic;
using System.Linq;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Contains methods related to the Command API
    /// </summary>
    public class CommandMethods
    {
        #region Member Variables

        /// <summary>
        /// Created on first access through Static and reused for every later call.
        /// </summary>
        private static CommandMethodsStatic factory;

        static CommandMethodsStatic Static
        {
            get { return factory ?? (factory = SingleCall.Create<CommandMethodsStatic>()); }
        }
        #endregion

        public static bool IsJournaled(Command command)
        {
            return Static.IsJournaled(command);
        }

        public static ICollection<string> GetComponentTypes(Command command)
        {
            return Static.GetComponentTypes(command);
        }

        public static string GetComment(Command command)
        {
            return Static.GetComment(command);
        }

        public static string GetRawHelpId(Command command)
        {
            return Static.GetRawHelpId(command);
        }

        public static bool IsInRibbon(Command command, out string location)
        {
            return Static.IsInRibbon(command, out location);
        }

        public static ICollection<RibbonTab> GetRibbonStructure()
        {
            return Static.GetRibbonStructure();
        }

        public static void ForceInitialize(Command command)
        {
            Static.ForceInitialize(command);
        }

        public static void SetHelpId(Command command, string helpId)
        {
            Static.SetHelpId(command, helpId);
        }
    }
    class CommandMethodsStatic : RemoteStatic
    {
        public bool IsJournaled(Command command)
        {
            return Result(Access.Read, UseThread.Main, () =>
                Command.Unwrap("command", command).Journal);
        }

        public ICollection<string> GetComponentTypes(Command command)
        {
            return Result(Access.Read, UseThread.Main, () =>
            {
                var list = UICommandHelper.GetComponentTypes(Command.Unwrap("command", command));
                return list;
            });
        }

        public string GetComment(Command command)
        {
            return Result(Access.Read, UseThread.Any, () =>
                Command.Unwrap("command", command).Comment);
        }

        public string GetRawHelpId(Command command)
        {
            return Result(Access.Read, UseThread.Any, () =>
                Command.Unwrap("command", command).HelpId);
        }

        /// <summary>
        /// Filled once by the CommandsInRibbon getter and never refreshed, so lookups reflect the
        /// ribbon as it was at the first query.
        /// </summary>
        IDictionary<string, string> commandsInRibbon;

        public bool IsInRibbon(Command command, out string location)
        {
            // A lambda cannot assign the outer out parameter, so the found flag and the location
            // come back as a tuple and are split after Result returns.
            var result = Result(Access.Read, UseThread.Main, () =>
            {
                var cmd = Command.Unwrap("command", command);
                string loc;
                return new Tuple<bool, string>(IsInRibbon(cmd, out loc), loc);
            });
            location = result.Item2;
            return result.Item1;
        }

        public ICollection<RibbonTab> GetRibbonStructure()
        {
            return Result(Access.Read, UseThread.Main, () =>
            {
                var result = new List<RibbonTab>();
                // Each tab name becomes one RibbonTab. Each (group text, command names) pair from
                // GetRibbonControls becomes a RibbonGroup whose items are the UICommands looked up
                // by name and wrapped.
                var tabCommandNames = ApplicationHelper.Instance.IMainForm.GetRibbonTabs();
                foreach (var tabName in tabCommandNames)
                {

                    UICommand tabCmd = UICommandManager.Instance.GetUICommand(tabName);
                    var groups = new List<RibbonGroup>();


                    ICollection<Tuple<string, ICollection<string>>> ribbonControls =
                        ApplicationHelper.Instance.IMainForm.GetRibbonControls(tabName);
                    foreach (var item in ribbonControls)
                    {
                        var commandCollection = item.Item2.Select(command => Command.Wrap(UICommandManager.Instance.GetUICommand(command))).ToList();

                        groups.Add(new RibbonGroup()
                        {
                            Text = item.Item1,
                            Items = commandCollection
                        });
                    }


                    result.Add(new RibbonTab() { Command = Command.Wrap(tabCmd), Groups = groups });
                }

                return result;
            });
        }

        public void ForceInitialize(Command command)
        {
            Execute(Access.Write, UseThread.Any, new Task(() =>
            {
                UICommand nativeCommand = Command.Unwrap("command", command);
                // Calls the command's initialize handler directly, with the command itself as
                // sender and empty event args.
                nativeCommand.OnInitialize(nativeCommand, System.EventArgs.Empty);
            }));
        }

        public void SetHelpId(Command command, string helpId)
        {
            //Just a check to verify we have the right helpId format. This will fail if there is more than one ':'
            if (helpId.Split(':').GetLength(0) != 2)
            {
                // For example, "product:topic" splits into 2 parts and passes, while "a:b:c" gives
                // 3 parts and "product" gives 1, and both of those throw.
                throw new System.ArgumentException("Required helpId format: \"product:topic\"");
            }

            // Do not execute on main thread since we are modifying a field that is not threaded.
            UICommand uiCommand = UICommandManager.Instance.GetUICommand(command.Name);
            // The command is found again by name rather than unwrapped, and the help id is stored
            // on that instance.
            uiCommand.HelpId = helpId;
        }

        IDictionary<string, string> CommandsInRibbon
        {
            get
            {
                if (commandsInRibbon == null)
                {
                    commandsInRibbon = ApplicationHelper.Instance.IMainForm.GetAllCommandsInRibbon();
                }
                return commandsInRibbon;
            }
        }

        bool IsInRibbon(UICommand command, out string location)
        {
            // When the command name is not a key in the ribbon map, this returns false and
            // location is left null.
            return CommandsInRibbon.TryGetValue(command.CommandName, out location);
        }
    }
}
