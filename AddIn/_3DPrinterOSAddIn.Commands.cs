using System.Drawing;
using OblaLio.Api.V4;
using OblaLio.Api.V15.Extensibility;
using OblaLio.Api.V15._3DPrinterOS.Properties;
using OblaLio.PrintService;

namespace OblaLio.Api.V15._3DPrinterOS
{
    public partial class _3DPrinterOSAddIn
    {
        /// <summary>
        /// The order here sets the layout: the tab comes first, then its group, then the four
        /// buttons, and each command name must match the ribbon resource.
        /// </summary>
        private readonly CommandCapsule[] capsules = new CommandCapsule[]
        {
            // Defines a new tab on the main ribbon with the title "3DPrinterOS".
            new CommandCapsule("_3DPrinterOSAddIn.C#.V15.RibbonTab", "3DPrinterOS"),

                // Defines a new group on the "3DPrinterOS" tab.
                new CommandCapsule("_3DPrinterOSAddIn.C#.V15.PartGroup", ""),
                new UploadCapsule(),
                new PrintCapsule(),
                new QueueCapsule(),
                new AccountCapsule()
        };

        /// <summary>
        /// Shared base for the ribbon buttons that takes label and hint text as delegates.
        /// </summary>
        private abstract class BaseCommandCapsule : CommandCapsule
        {
            public delegate string TextDelegate();

            private readonly TextDelegate textDelegate;
            private readonly TextDelegate hintDelegate;

            /// <summary>
            /// The delegates are called once here to supply the initial text and hint; a null
            /// delegate passes null to the base.
            /// </summary>
            protected BaseCommandCapsule(string commandName, TextDelegate textDelegate, Image image, TextDelegate hintDelegate = null)
                : base(commandName, textDelegate == null ? null : textDelegate(), image, hintDelegate == null ? null : hintDelegate())
            {
                this.textDelegate = textDelegate;
                this.hintDelegate = hintDelegate;
            }
        }

        private class UploadCapsule : BaseCommandCapsule
        {
            public const string CommandName = "_3DPrinterOSAddIn.C#.V15.UploadSTL";

            public UploadCapsule()
                : base(
                    CommandName,
                    () => Resources.Upload,
                    Resources.UploadImg, () => Resources.UploadHint
                    )
            {
            }

            /// <summary>
            /// Adds no behaviour beyond the base initialisation.
            /// </summary>
            protected override void OnInitialize(Command command)
            {
                base.OnInitialize(command);
            }

            /// <summary>
            /// Every upload path reads Window.ActiveWindow, so the button stays disabled while no
            /// window is open.
            /// </summary>
            protected override void OnUpdate(Command command)
            {
                command.IsEnabled = Window.ActiveWindow != null;
            }

            protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
            {
                // Mode 0 uploads the file without printing.
                upload(0);
            }
        }

        private class PrintCapsule : BaseCommandCapsule
        {
            public const string CommandName = "_3DPrinterOSAddIn.C#.V15.PrintCapsule";

            public PrintCapsule()
                : base(
                    CommandName,
                    () => Resources.Print, 
                    Resources.PrintImg, () => Resources.PrintHint
                    )
            {
            }

            protected override void OnInitialize(Command command)
            {
                base.OnInitialize(command);
            }

            protected override void OnUpdate(Command command)
            {
                command.IsEnabled = Window.ActiveWindow != null;
            }

            protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
            {
                // Mode 1 asks for the file to be printed.
                upload(1);
            }
        }

        private class QueueCapsule : BaseCommandCapsule
        {
            public const string CommandName = "_3DPrinterOSAddIn.C#.V15.QueueCapsule";

            public QueueCapsule()
                : base(
                    CommandName,
                    () => Resources.Queue, 
                    Resources.QueueImg, () => Resources.QueueHint
                    )
            {
            }

            protected override void OnInitialize(Command command)
            {
                base.OnInitialize(command);
            }

            protected override void OnUpdate(Command command)
            {
                command.IsEnabled = Window.ActiveWindow != null;
            }

            protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
            {
                // Mode 2 sends the file to the queue.
                upload(2);
            }
        }

        private class AccountCapsule : BaseCommandCapsule
        {
            public const string CommandName = "_3DPrinterOSAddIn.C#.V15.AccountCapsule";

            public AccountCapsule()
                : base(
                    CommandName,
                    () => Resources.Account, 
                    Resources.AccountImg, 
                    () => Resources.AccountHint
                    )
            {
            }

            protected override void OnInitialize(Command command)
            {
                base.OnInitialize(command);
            }

            /// <summary>
            /// Enabled only when a window is open, the same rule as the export buttons, even though
            /// opening the account does not use the window.
            /// </summary>
            protected override void OnUpdate(Command command)
            {
                command.IsEnabled = Window.ActiveWindow != null;
            }

            protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
            {
                Plugin.accountForm();
            }
        }
    }
}
