// Stand-in for the CAD application (host): the main form's ribbon as the API sees it - tabs named by their commands, each with
// its groups of command names - kept as they are added; and the feature-track message types of the scripting helpers.
using System;
using System.Collections.Generic;

namespace OblaLio
{
    public partial interface IMainForm
    {
        ICollection<string> GetRibbonTabs();
        ICollection<Tuple<string, ICollection<string>>> GetRibbonControls(string tabName);
        IDictionary<string, string> GetAllCommandsInRibbon();
    }

    public partial class MainFormRibbon : IMainForm
    {
        readonly List<string> tabs = new List<string>();
        readonly Dictionary<string, List<Tuple<string, ICollection<string>>>> groups = new Dictionary<string, List<Tuple<string, ICollection<string>>>>();

        public void AddRibbonGroup(string tabName, string groupText, ICollection<string> commandNames)
        {
            if (!groups.ContainsKey(tabName))
            {
                tabs.Add(tabName);
                groups[tabName] = new List<Tuple<string, ICollection<string>>>();
            }
            groups[tabName].Add(Tuple.Create(groupText, (ICollection<string>)new List<string>(commandNames)));
        }

        public ICollection<string> GetRibbonTabs()
        {
            return tabs.ToArray();
        }

        public ICollection<Tuple<string, ICollection<string>>> GetRibbonControls(string tabName)
        {
            List<Tuple<string, ICollection<string>>> list;
            return groups.TryGetValue(tabName, out list) ? list.ToArray() : new Tuple<string, ICollection<string>>[0];
        }

        public IDictionary<string, string> GetAllCommandsInRibbon()
        {
            var result = new Dictionary<string, string>();
            foreach (string tab in tabs)
                foreach (var group in groups[tab])
                    foreach (string name in group.Item2)
                        result[name] = tab + "/" + group.Item1;
            return result;
        }
    }
}

namespace OblaLio.Commands.Scripting.Helpers
{
    public static partial class APIHelper
    {
        public enum FeatureTrackMessageType
        {
            Error,
            Warning
        }
    }
}
