using System;
using System.Diagnostics;
using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V15._3DPrinterOS;
using OblaLio.UICommands;

namespace OblaLio.Start
{
    /// <summary>
    /// The start: sets the host stand-in up as the application does at start-up, then makes a few
    /// public API calls and prints what each gives.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            OblaLio.Api.V4.Internal.Remoting.InitializeServer();

            Point p = Point.Create(1, 0, 0);
            Matrix m = Matrix.CreateTranslation(Vector.Create(0, 2, 0)) * Matrix.CreateScale(3, Point.Origin);
            Console.WriteLine("scale 3 then move (0, 2, 0) applied to {0}: {1}", Text(p), Text(m * p));
            Console.WriteLine("and back through the inverse: {0}", Text(m.Inverse * (m * p)));
            Frame frame = Frame.Create(Point.Create(0, 0, 5), Direction.DirY, -Direction.DirX);
            Console.WriteLine("mapping into a frame at (0, 0, 5) turned a quarter: {0}", Text(Matrix.CreateMapping(frame) * p));
            Console.WriteLine("distance (0, 0, 0)-(3, 4, 0): {0}", (Point.Create(3, 4, 0) - Point.Origin).Magnitude);
            try
            {
                Line.Create(Point.Origin, Direction.DirZ);
                Console.WriteLine("Line.Create: created");
            }
            catch (InvalidOperationException e)
            {
                Console.WriteLine("Line.Create: " + e.Message);
            }

            Console.WriteLine();
            RunAddIn(args);
            return 0;
        }

        /// <summary>
        /// The host's part for the add-in: creates it, connects it, has it make its commands and
        /// give its ribbon, then runs each command named on the command line the way a ribbon
        /// click runs it. A step that ends at the licence gate prints the refusal, and the next
        /// step still runs.
        /// </summary>
        static void RunAddIn(string[] commandNames)
        {
            // The API passes errors of an add-in's command handlers to the trace.
            Trace.Listeners.Add(new ConsoleTraceListener());
            var addIn = new _3DPrinterOSAddIn();
            Step("Connect", () => "connected: " + addIn.Connect());
            Step("Initialize", () => { addIn.Initialize(); return "the tab, the group and the four buttons are commands"; });
            Step("GetCustomUI", () => "the ribbon XML\n" + addIn.GetCustomUI());
            if (commandNames.Length == 0)
                Console.WriteLine("No command named on the command line.");
            foreach (string name in commandNames)
                Step(name, () => Click(name));
            Step("Disconnect", () => { addIn.Disconnect(); return "disconnected"; });
        }

        // A ribbon click: the application finds the command by name and runs it.
        static string Click(string commandName)
        {
            UICommand command = UICommandManager.Instance.GetUICommand(commandName);
            if (command == null)
                return "no command has this name (an add-in's commands are made by its Initialize)";
            command.OnExecuteFromTheApi();
            return command.Enabled ? "run" : "not run: the command is disabled";
        }

        static void Step(string name, Func<string> step)
        {
            try
            {
                Console.WriteLine("{0}: {1}", name, step());
            }
            catch (Exception e)
            {
                Console.WriteLine("{0}: {1}", name, e.Message);
            }
        }

        static string Text(Point p)
        {
            return string.Format("({0:0.###}, {1:0.###}, {2:0.###})", p.X, p.Y, p.Z);
        }
    }
}
