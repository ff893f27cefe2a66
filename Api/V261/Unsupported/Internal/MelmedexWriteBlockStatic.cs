/*
 * Runs client code as one command block in the session. StartBlock opens a command with the given
 * text, the task runs through ExecuteClientCode, and EndBlock in a finally deletes unused new
 * bodies and documents, creates a session update state and closes the command. The three entry
 * points differ only in whether the block runs via ScriptHelper.ExecuteAllOnMainThread and whether
 * tracking is ignored. A static count of open blocks rises in StartBlock and falls in EndBlock, so
 * BlockIsActive stays true while any started block is unfinished. StartBlock and EndBlock
 * therefore have to be called in pairs.
 */
using System;
using OblaLio.SessionCore;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    class MelmedexWriteBlockStatic : RemoteStatic
    {
        static MelmedexWriteBlockStatic instance;
        static int openBlocks;

        public static bool BlockIsActive
        {
            get { return openBlocks > 0; }
        }

        public static MelmedexWriteBlockStatic Instance
        {
            get { return instance ?? (instance = SingleCall.Create<MelmedexWriteBlockStatic>()); }
        }

        public void ExecuteTaskOnMainThread(string commandText, TaskShim shim, bool addToLastCommand)
        {
            Argument.StringIsNotEmpty("commandText", commandText);
            Argument.StringIsNotTrimmable("commandText", commandText);

            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                StartBlock(null, commandText);
                try
                {
                    ExecuteClientCode(new Task(shim.Execute));
                }
                finally
                {
                    EndBlock(null, addToLastCommand);
                }
            });
        }

        public void ExecuteWithoutTracking(string commandText, TaskShim shim, bool addToLastCommand)
        {
            Argument.StringIsNotEmpty("commandText", commandText);
            Argument.StringIsNotTrimmable("commandText", commandText);

            StartBlock(null, commandText, true);
            try
            {
                ExecuteClientCode(new Task(shim.Execute));
            }
            finally
            {
                EndBlock(null, addToLastCommand);
            }
        }

        public void ExecuteWithoutTrackingMainThread(string commandText, TaskShim shim, bool addToLastCommand)
        {
            Argument.StringIsNotEmpty("commandText", commandText);
            Argument.StringIsNotTrimmable("commandText", commandText);

            ScriptHelper.ExecuteAllOnMainThread(() =>
            {
                StartBlock(null, commandText, true);
                try
                {
                    ExecuteClientCode(new Task(shim.Execute));
                }
                finally
                {
                    EndBlock(null, addToLastCommand);
                }
            });
        }

        public void StartBlock(Command command, string commandText, bool ignoreTracking = false)
        {
            // ignoreTracking goes straight to the session; the entry points pass true only in the
            // two WithoutTracking variants.
            OblaLio.UserInterface.Session.Current.StartCommand(Command.Unwrap("command", command), commandText, true, ignoreTracking, false, false, false);
            openBlocks++;
        }

        public void EndBlock(Command command, bool addToLastCommand)
        {
            // Cleanup of unused bodies and documents and the session update state both happen
            // before the command is ended, so they fall inside the block.
            OblaLio.Api.V261.Modeler.NewBodies.DeleteUnusedBodies();
            NewDocuments.DeleteUnusedDocuments();
            OblaLio.UserInterface.Session.Current.CreateSessionUpdateState();
            // The count drops before EndCommand, so for a single block BlockIsActive already reads
            // false while the command is being closed.
            openBlocks--;
            OblaLio.UserInterface.Session.Current.EndCommand(Command.Unwrap("command", command), addToLastCommand, false);
        }

        public static void ExecuteClientCode(Task task)
        {
            try
            {
                // Lock and command exceptions become status reports when they carry a message, and
                // cancellation is absorbed, so none of these leave the method. Any other exception
                // reaches the caller, where the finally still ends the block.
                task.Invoke();
            }
            catch (LockedException e)
            {
                string message = e.OriginalMessage;
                if (!string.IsNullOrEmpty(message))
                {
                    OblaLio.UserInterface.Session.Current.StatusQueue.ReportStatus(message);
                }
            }
            catch (CommandException e)
            {
                string message = e.Message;
                if (!string.IsNullOrEmpty(message))
                {
                    ApplicationStatic.Instance.ReportStatus(message, e.MessageType, e.TaskShim);
                }
                return;
            }
            catch (OperationCanceledException e)
            {
                string message = e.Message;
                string.IsNullOrEmpty(message);  // dont need to do anything with this.
            }
        }
    }
}
