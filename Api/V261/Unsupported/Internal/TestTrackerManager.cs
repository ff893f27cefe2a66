/*
 * Wraps the change tracker registered for a document so that test code can read what was added,
 * removed and changed. GetTestTrackerManager returns null when no tracker exists for the document,
 * and TryRemoveTestTrackerManager removes it. GetChanges wraps each native list into API doc
 * objects.
 */
using System.Collections.Generic;

namespace OblaLio.Api.V261.Unsupported.Internal
{
    using OblaLio.Api.V4;

    public class TestTrackerManager
    {
        private readonly RemoteTrackerManager _remoteTrackerManager;

        /// <summary>
        /// Private, so instances come only from GetTestTrackerManager, which passes in a tracker it
        /// has already found.
        /// </summary>
        private TestTrackerManager(RemoteTrackerManager remoteTrackerManager)
        {
            _remoteTrackerManager = remoteTrackerManager;
        }

        public static TestTrackerManager GetTestTrackerManager(Document document)
        {
            RemoteTrackerManager remoteTrackerManager;
            if(RemoteTrackerManager.TryGetManager(Document.Unwrap("", document), out remoteTrackerManager))
            {
                return new TestTrackerManager(remoteTrackerManager);
            }
            return null;
        }

        public static bool TryRemoveTestTrackerManager(Document document)
        {
            return RemoteTrackerManager.TryRemoveTrackerManager(Document.Unwrap("",document));
        }

        public void GetChanges(out System.Collections.Generic.IList<IDocObject> added,
                               out System.Collections.Generic.IList<IDocObject> removed, out System.Collections.Generic.IList<IDocObject> changed)
        {
            // The native added, removed and changed lists come from one call and are each wrapped
            // separately into the out parameters.
            _remoteTrackerManager.GetChanges(out var addedDocObjects, out var removedEvaluations, out var changedEvaluations);
            added = OblaLio.Api.V4.DocObjectGeneral.Wrap(addedDocObjects);
            removed = OblaLio.Api.V4.DocObjectGeneral.Wrap(removedEvaluations);
            changed = OblaLio.Api.V4.DocObjectGeneral.Wrap(changedEvaluations);
        }
    }
}
