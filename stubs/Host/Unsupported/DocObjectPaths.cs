// Stand-in for the CAD application: paths of document objects by their ids, modification locks and the transaction they are set in.
using System;
using System.Collections.Generic;

namespace OblaLio
{
    public enum ModificationLockType
    {
        None,
        Lock
    }
}

namespace OblaLio.Geometry
{
    public interface IHasModificationLock
    {
        ModificationLockType ModificationLock { get; set; }
    }
}

namespace OblaLio.SessionCore
{
    // A change made as one step: committed, or not (this stand-in keeps no undo history).
    public sealed class Transaction : IDisposable
    {
        public bool IsCommitted { get; private set; }
        public bool IsDisposed { get; private set; }

        public void Commit()
        {
            IsCommitted = true;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}

namespace OblaLio.Modeler
{
    public static class NominalPathHelper
    {
        // The ids of the object and its parents, from the top of the document down, joined by '/'.
        public static string ToIdPath(IEvaluation evaluation)
        {
            if (evaluation == null)
                throw new ArgumentNullException("evaluation");
            var ids = new List<string>();
            for (IEvaluation e = evaluation; e != null; e = e.Parent)
                ids.Insert(0, e.Definition.Id.ToString());
            return string.Join("/", ids);
        }

        // The object in the context whose id ends the path; with checkPath, only where its own path is the whole path.
        public static IEvaluation FromIdPath(IEvalContext context, string path, bool checkPath)
        {
            if (context == null || string.IsNullOrEmpty(path))
                return null;
            string[] ids = path.Split('/');
            Guid id;
            if (!Guid.TryParse(ids[ids.Length - 1], out id))
                return null;
            IEvaluation found = ((EvalContext)context).Find(id);
            if (found == null || found.Context != context)
                return null;
            if (checkPath && ToIdPath(found) != path)
                return null;
            return found;
        }
    }
}
