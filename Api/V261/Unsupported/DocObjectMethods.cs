/*
 * Converts document objects to and from identifier path strings, and sets or clears the
 * modification lock on groups of document objects. Public static methods forward to one lazily
 * created nested UnsupportedDocObjectMethodsStatic instance. The lock methods hand their work to
 * RemoteObject.Execute with write access. The nested method first resolves every entity to a
 * lockable modeler object, then changes them all inside one committed Transaction.
 */
using System;
using System.Collections.Generic;
using OblaLio.SessionCore;

namespace OblaLio.Api.V261.Unsupported
{
    using OblaLio.Api.V4;
    public class DocObjectMethods
    {
        static UnsupportedDocObjectMethodsStatic factory;
        /// <summary>
        /// Created through SingleCall.Create on first access and cached in factory.
        /// </summary>
        static UnsupportedDocObjectMethodsStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<UnsupportedDocObjectMethodsStatic>());
            }
        }

        public static string ToPath(IDocObject docObject)
        {
            return Static.ToPath(docObject);
        }

        public static IDocObject FromPath(Document doc, string path)
        {
            return Static.FromPath(doc, path);
        }

        internal class UnsupportedDocObjectMethodsStatic : RemoteStatic
        {
            public string ToPath(IDocObject docObject)
            {
                // Unwraps the object and asks NominalPathHelper for its id path.
                return OblaLio.Modeler.NominalPathHelper.ToIdPath(DocObjectGeneral.Unwrap("docObject", docObject));
            }

            public IDocObject FromPath(Document doc, string path)
            {
                IDocument unwrappedDoc = Document.Unwrap("doc", doc);
                // Resolves the path in the modeler context that DocManager holds for the unwrapped
                // document, then wraps the object it finds.
                return DocObjectGeneral.Wrap(OblaLio.Modeler.NominalPathHelper.FromIdPath(DocManager.Instance.GetContext(unwrappedDoc), path, true));
            }
            /// <summary>
            /// Works in two passes, resolving all entities first and modifying them second, so an
            /// unsupported entity aborts the call before any lock state changes.
            /// </summary>
            public void LockEntities(ICollection<DocObject> entities, bool locked)
            {
                List<OblaLio.Geometry.IHasModificationLock> nomentities = new List<OblaLio.Geometry.IHasModificationLock>();

                foreach (var entity in entities)
                {
                    OblaLio.Geometry.IHasModificationLock nomEnt = null;
                    // Design bodies are locked through the nominal body of their shape's raw
                    // subject; the other types are unwrapped directly.
                    if (entity is DesignBody)
                        nomEnt = OblaLio.NominalBody.GetNominalBody(((entity as DesignBody).Shape.RawSubject));
                    else if (entity is DatumPlane)
                    {
                        DatumPlane datumPlane = entity as DatumPlane;
                        nomEnt = DatumPlane.Unwrap("datum", datumPlane);
                    }
                    else if (entity is DatumPoint)
                    {
                        DatumPoint datum = entity as DatumPoint;
                        // The as cast yields null when the unwrapped datum does not implement the
                        // lock interface, and the check below then throws.
                        nomEnt = DatumPoint.Unwrap("datum", datum) as OblaLio.Geometry.IHasModificationLock;
                    }
                    else if (entity is DatumLine)
                    {
                        DatumLine datum = entity as DatumLine;
                        nomEnt = DatumLine.Unwrap("datum", datum) as OblaLio.Geometry.IHasModificationLock;
                    }
                    else if (entity is CoordinateSystem)
                    {
                        CoordinateSystem coord = entity as CoordinateSystem;
                        nomEnt = CoordinateSystem.Unwrap("coordSys", coord);
                    }
                    else if (entity is DesignCurve)
                    {
                        DesignCurve desCurve = entity as DesignCurve;
                        nomEnt = DesignCurve.Unwrap("designCurve", desCurve);
                    }


                    // Any other type, a null entity, or an unwrap that returned null ends here
                    // with an exception.
                    if (nomEnt == null)
                        throw new Exception("Not a lockable entity");

                    nomentities.Add(nomEnt);
                }

                using (Transaction trans = new Transaction())
                {
                    foreach (var nomEnt in nomentities)
                    {
                        // true maps to Lock and false maps to None.
                        nomEnt.ModificationLock = locked ? ModificationLockType.Lock : ModificationLockType.None;
                    }

                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Wraps the single entity in a list and takes the same write-access path as the collection
        /// overload.
        /// </summary>
        public static void LockEntities(DocObject entity, bool locked)
        {
            List<DocObject> entities = new List<DocObject>();
            entities.Add(entity);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => Static.LockEntities(entities, locked)));
        }

        public static void LockEntities(ICollection<DocObject> entities, bool locked)
        {
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, new Task(() => Static.LockEntities(entities, locked)));
        }
    }
}
