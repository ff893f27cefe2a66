// Stand-in for the CAD application (host): the script recorder - it finds, by the type of a recorded command, the script generator the API holds for it, and keeps the recording settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace OblaLio.UserInterface
{
    // What the recorder needs of a script generator: the type of command it records, and the
    // text for one such command.
    public interface IScriptGenerator
    {
        Type ScripterType { get; }
        string GenerateScript(object scripter);
        void UpdatePreScript(object scripter);
    }

    // A recorded command that keeps its own script text.
    public interface IScripter
    {
        string Script { get; set; }
    }

    // How recorded selections name the objects they select.
    public enum ScriptSelectionMode
    {
        Fluent,
        ExplicitParents,
        ById
    }

    public partial class ScriptingContext
    {
        readonly ScriptRecordManager scriptRecordManager = new ScriptRecordManager();

        public ScriptRecordManager ScriptRecordManager
        {
            get { return scriptRecordManager; }
        }
    }

    public partial class ScriptRecordManager
    {
        readonly Dictionary<Type, IScriptGenerator> generators = new Dictionary<Type, IScriptGenerator>();
        readonly HashSet<string> scannedAssemblies = new HashSet<string>();

        public bool VerboseRecord { get; set; }

        public ScriptSelectionMode SelectionMode { get; set; }

        // Before the command runs (preScript) the generator keeps what it needs and null is
        // returned; after it, the generator's text, each line indented by indent levels of four
        // spaces, which a scripter also keeps. Null when no generator records the command.
        public string GenerateScript(object scripter, int indent, bool preScript)
        {
            if (scripter == null)
                throw new ArgumentNullException("scripter");
            if (indent < 0)
                throw new ArgumentOutOfRangeException("indent");
            IScriptGenerator generator = FindGenerator(scripter.GetType());
            if (generator == null)
                return null;
            if (preScript)
            {
                generator.UpdatePreScript(scripter);
                return null;
            }
            string script = Indent(generator.GenerateScript(scripter), indent);
            IScripter keeper = scripter as IScripter;
            if (keeper != null)
                keeper.Script = script;
            return script;
        }

        // The generator for the type, else for its nearest base type that has one.
        IScriptGenerator FindGenerator(Type scripterType)
        {
            lock (generators)
            {
                LoadGenerators();
                for (Type type = scripterType; type != null; type = type.BaseType)
                {
                    IScriptGenerator generator;
                    if (generators.TryGetValue(type, out generator))
                        return generator;
                }
                return null;
            }
        }

        // One instance of each generator class in the loaded assemblies and the host's assemblies
        // they reference; a type keeps the first generator found for it.
        void LoadGenerators()
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
                {
                    if (!reference.Name.StartsWith("OblaLio", StringComparison.Ordinal) || scannedAssemblies.Contains(reference.FullName))
                        continue;
                    try
                    {
                        Scan(Assembly.Load(reference));
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        scannedAssemblies.Add(reference.FullName);
                    }
                }
                Scan(assembly);
            }
        }

        void Scan(Assembly assembly)
        {
            if (!scannedAssemblies.Add(assembly.FullName))
                return;
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(type => type != null).ToArray();
            }
            foreach (Type type in types)
            {
                if (type.IsAbstract || type.IsGenericTypeDefinition || !typeof(IScriptGenerator).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
                    continue;
                IScriptGenerator generator = (IScriptGenerator)Activator.CreateInstance(type);
                if (!generators.ContainsKey(generator.ScripterType))
                    generators.Add(generator.ScripterType, generator);
            }
        }

        static string Indent(string script, int indent)
        {
            if (script == null || indent == 0)
                return script;
            string prefix = new string(' ', 4 * indent);
            var result = new StringBuilder();
            foreach (string line in script.Split('\n'))
            {
                if (result.Length > 0)
                    result.Append('\n');
                if (line.Length > 0)
                    result.Append(prefix);
                result.Append(line);
            }
            return result.ToString();
        }
    }

    // Sketching state of a window: in Site mode the design is shown in three dimensions; in
    // Section mode it is cut by the section plane, in which sketching happens.
    public enum SectionMode
    {
        Site,
        Section
    }

    public interface IHostWindow
    {
        SectionMode SectionMode { get; }
    }

    // The recorded choice of a sketch plane: by a selection (type 1) or by a plane (type 2).
    public class PlaneSelectorGenerator
    {
        public PlaneSelectorGenerator(int type, OblaLio.Geometry.IPlane plane, OblaLio.Commands.Script.ScriptSelection selection)
        {
            Type = type;
            Plane = plane;
            Selection = selection;
        }

        public int Type { get; private set; }

        public OblaLio.Geometry.IPlane Plane { get; private set; }

        public OblaLio.Commands.Script.ScriptSelection Selection { get; private set; }
    }
}
