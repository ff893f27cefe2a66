// Stand-in for the CAD application (host): named selections (groups) of a part, kept in the part's stored-selection table.
using System.Collections.Generic;

namespace OblaLio
{
    public interface IStoredSelection : IEvaluation
    {
        ICollection<IEvaluation> PrimarySelection { get; }
    }

    public partial interface INamedSelection : IStoredSelection
    {
    }

    public interface IStoredSelectionTable : IEvaluation
    {
    }

    public class StoredSelectionTable : Evaluation, IStoredSelectionTable
    {
        StoredSelectionTable(IPart part)
            : base(part, true)
        {
        }

        // The table of the part, made when the part has none.
        public static IStoredSelectionTable Demand(IPart part)
        {
            IList<IStoredSelectionTable> tables = Occurrence.GetMaster(part).GetChildren<IStoredSelectionTable>();
            return tables.Count > 0 ? tables[0] : new StoredSelectionTable(part);
        }
    }

    public partial class NamedSelection : Evaluation, INamedSelection
    {
        readonly List<IEvaluation> members;

        NamedSelection(IStoredSelectionTable table, string name, IEnumerable<IEvaluation> members)
            : base(table)
        {
            Name = name;
            this.members = new List<IEvaluation>(members);
        }

        public static INamedSelection Create(IPart part, string name, IEnumerable<IEvaluation> members)
        {
            return new NamedSelection(StoredSelectionTable.Demand(part), name, members);
        }

        public ICollection<IEvaluation> PrimarySelection
        {
            get { return members.FindAll(member => !member.IsDeleted); }
        }
    }
}
