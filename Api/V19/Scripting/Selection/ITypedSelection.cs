/*
 * Head yields a TItem and Tail a TList, which can itself be split the same way.
 */
using System.Collections.Generic;

namespace OblaLio.Api.V19.Scripting.Selection
{
    public interface ITypedSelection<TItem, TList> : ITypedSelection, IEnumerator<TItem> where TItem : ISelectionItemBase where TList : ITypedSelection<TItem, TList>
    {
        TItem Head { get; }
        TList Tail { get; }
    }
}
