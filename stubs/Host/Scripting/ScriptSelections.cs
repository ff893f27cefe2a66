// Stand-in for the CAD application (host): recorded selections and command information, written into scripts by the recorder.
using System;
using System.Collections.Generic;
using System.Linq;
using OblaLio.UserInterface;

namespace OblaLio.Commands.Script
{
    // A selection kept by a recorded command. In a script each object is named by its id;
    // with explicit parents, by the ids of its parents down to it.
    public class ScriptSelection
    {
        public ScriptSelection(ICollection<IEvaluation> items, ScriptSelectionMode mode)
        {
            if (items == null)
                throw new ArgumentNullException("items");
            Items = items.ToList();
            Mode = mode;
        }

        public ICollection<IEvaluation> Items { get; private set; }

        public ScriptSelectionMode Mode { get; private set; }

        // The script code for the selection, its objects in selection order or sorted by name.
        public string GenerateSelection(bool sorted)
        {
            if (Items.Count == 0)
                return "Selection.Empty()";
            IEnumerable<string> names = Items.Select(Name);
            if (sorted)
                names = names.OrderBy(name => name, StringComparer.Ordinal);
            return "Selection.Create(" + string.Join(", ", names) + ")";
        }

        string Name(IEvaluation item)
        {
            var ids = new List<string>();
            for (IEvaluation step = item; step != null; step = Mode == ScriptSelectionMode.ExplicitParents ? step.Parent : null)
                ids.Insert(0, "\"" + step.Definition.Id + "\"");
            return "GetObject(" + string.Join(", ", ids) + ")";
        }
    }

    public interface ICommandInfo
    {
        string Name { get; }
    }

    public class CommandInfo : ICommandInfo
    {
        public CommandInfo(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
