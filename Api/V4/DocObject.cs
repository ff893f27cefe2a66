using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using OblaLio.Api.V4.Geometry;
using OblaLio.Api.V4.Modeler;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Wraps a document object for the add-in interface. Each public member runs its work through
    /// Execute or Result with a declared access mode and thread rule, so callers never touch the
    /// subject outside that guard.
    /// </summary>
    public class DocObject : RemoteObject, IDocObjectWrapper, IAppearanceContext
    {
        private readonly OblaLio.IEvaluation subject;

        public void SetNumberAttribute(string name, double value)
        {
            Argument.StringIsNotEmpty("name", name);

            Execute(Access.Write, UseThread.Any, delegate
                {
                    OblaLio.IEvaluation evaluation = this.Subject;
                    // An existing number attribute of this name is updated in place; only when
                    // none exists is a new one created. So setting the same name twice leaves one
                    // attribute.
                    OblaLio.Modeler.ICustomNumberAttribute attr = OblaLio.Api.V4.CustomAttributeHelper.GetCustomAttribute<OblaLio.Modeler.ICustomNumberAttribute>(evaluation, name);
                    if (attr != null)
                        attr.Value = value;
                    else
                        OblaLio.Modeler.CustomNumberAttribute.Create(evaluation, name, value);
                });
        }

        public bool TryGetNumberAttribute(string name, out double value)
        {
            Argument.StringIsNotEmpty("name", name);

            // Captured by the read delegate; it is only copied into the out parameter when the
            // delegate reports that the attribute was found.
            double result = 0;
            if (Result<bool>(Access.Read, UseThread.Any, delegate
            {
                OblaLio.Modeler.ICustomNumberAttribute attr = OblaLio.Api.V4.CustomAttributeHelper.GetCustomAttribute<OblaLio.Modeler.ICustomNumberAttribute>(this.Subject, name);
                if (attr != null)
                {
                    result = attr.Value;
                    return true;
                }
                return false;
            }))
            {
                // The out value is assigned outside the delegate because out parameters cannot be
                // captured by an anonymous method.
                value = result;
                return true;
            }
            else
                return TryGetHelper.Failed(out value);
        }

        /// <summary>
        /// Returns false without throwing when no number attribute has this name, so a repeated
        /// remove is harmless.
        /// </summary>
        public bool RemoveNumberAttribute(string name)
        {
            Argument.StringIsNotEmpty("name", name);

            return Result<bool>(Access.Write, UseThread.Any, delegate
                {
                    OblaLio.Modeler.ICustomNumberAttribute attr = OblaLio.Api.V4.CustomAttributeHelper.GetCustomAttribute<OblaLio.Modeler.ICustomNumberAttribute>(this.Subject, name);
                    if (attr != null)
                    {
                        attr.Delete();
                        return true;
                    }
                    return false;
                });
        }

        public IDictionary<string, double> NumberAttributes
        {
            get
            {
                return Result<IDictionary<string, double>>(Access.Read, UseThread.Any,
                                                     () =>
                                                     {
                                                         // A fresh dictionary is built on each read, so
                                                         // changing it does not change the object. The
                                                         // indexer is used instead of Add, so a duplicate
                                                         // name keeps the last value read and does not throw.
                                                         IDictionary<string, double> result = new Dictionary<string, double>();
                                                         foreach (OblaLio.Modeler.ICustomNumberAttribute attr in this.Subject.GetChildren<OblaLio.Modeler.ICustomNumberAttribute>())
                                                             result[attr.Name] = attr.Value;
                                                         return result;
                                                     });
            }
        }


        public void SetTextAttribute(string name, string value)
        {
            Argument.StringIsNotEmpty("name", name);
            // Null text is refused up front, while an empty string is accepted as a value.
            Argument.ObjectIsNotNull("value", value);

            Execute(Access.Write, UseThread.Any, delegate
                {
                    OblaLio.IEvaluation evaluation = this.Subject;
                    // Same update-or-create rule as for number attributes. Number and text
                    // attributes are looked up by separate types, so one name may exist as both.
                    OblaLio.Modeler.ICustomTextAttribute attr = OblaLio.Api.V4.CustomAttributeHelper.GetCustomAttribute<OblaLio.Modeler.ICustomTextAttribute>(evaluation, name);
                    if (attr != null)
                        attr.Value = value;
                    else
                        OblaLio.Modeler.CustomTextAttribute.Create(evaluation, name, value);
                });
            
        }

        public bool TryGetTextAttribute(string name, out string value)
        {
            Argument.StringIsNotEmpty("name", name);

            // Filled only on success; on failure the out value comes from TryGetHelper.Failed.
            string result = string.Empty;
            if (Result<bool>(Access.Read, UseThread.Any, delegate
            {
                OblaLio.Modeler.ICustomTextAttribute attr = OblaLio.Api.V4.CustomAttributeHelper.GetCustomAttribute<OblaLio.Modeler.ICustomTextAttribute>(this.Subject, name);
                if (attr != null)
                {
                    result = attr.Value;
                    return true;
                }
                return false;
            }))
            {
                value = result;
                return true;
            }
            else
                return TryGetHelper.Failed(out value);
        }

        public bool RemoveTextAttribute(string name)
        {
            Argument.StringIsNotEmpty("name", name);

            return Result<bool>(Access.Write, UseThread.Any, delegate
                {
                    OblaLio.Modeler.ICustomTextAttribute attr = OblaLio.Api.V4.CustomAttributeHelper.GetCustomAttribute<OblaLio.Modeler.ICustomTextAttribute>(this.Subject, name);
                    if (attr != null)
                    {
                        attr.Delete();
                        return true;
                    }
                    return false;
                });
        }

        public IDictionary<string, string> TextAttributes
        {
            get
            {
                return Result<IDictionary<string, string>>(Access.Read, UseThread.Any,
                                                     () =>
                                                     {
                                                         // Later duplicates overwrite earlier ones for the
                                                         // same reason as in NumberAttributes.
                                                         IDictionary<string, string> result = new Dictionary<string, string>();
                                                         foreach (OblaLio.Modeler.ICustomTextAttribute attr in this.Subject.GetChildren<OblaLio.Modeler.ICustomTextAttribute>())
                                                             result[attr.Name] = attr.Value;
                                                         return result;
                                                     });
            }
        }


        /// <summary>
        /// A null subject maps to a null wrapper. Implicit subjects are wrapped directly as
        /// DocObject and registered with the factory. Every other subject goes through the factory,
        /// whose result must be a DocObject or the cast throws.
        /// </summary>
        internal static DocObject CreateWrapper(OblaLio.IEvaluation subject)
        {
            if (subject == null)
                return null;
            if (subject.IsImplicit)
            {
                DocObject result = new DocObject(subject);
                DocObjectFactory.AddWrapper(subject, result);
                return result;
            }
            return (DocObject)DocObjectFactory.CreateWrapper(subject);
        }

        internal DocObject(OblaLio.IEvaluation subject)
        {
            this.subject = subject;
        }

        private OblaLio.IEvaluation RawSubject
        {
            get { return this.subject; }
        }

        OblaLio.IEvaluation IRawWrapper_IEvaluation.RawSubject
        {
            get { return RawSubject; }
        }

        /// <summary>
        /// Unlike RawSubject, this throws once the underlying object is deleted, so members that
        /// use it fail fast on deleted objects.
        /// </summary>
        private OblaLio.IEvaluation Subject
        {
            get { return DocObject.Unwrap("this", this); }
        }

        OblaLio.IEvaluation IWrapper_IEvaluation.Subject
        {
            get { return Subject; }
        }

        internal static DocObject Wrap(OblaLio.IEvaluation subject)
        {
            return CreateWrapper(subject);
        }
        internal static ICollection<DocObject> Wrap(ICollection<OblaLio.IEvaluation> subjects)
        {
            return Collections.CollectionHelper.ConvertAll(subjects, DocObject.Wrap);
        }
        internal static IList<DocObject> Wrap(IList<OblaLio.IEvaluation> subjects)
        {
            return Collections.ListHelper.ConvertAll(subjects, DocObject.Wrap);
        }
        /// <summary>
        /// A null wrapper unwraps to null rather than throwing. A deleted subject raises an
        /// argument violation that names argName.
        /// </summary>
        internal static OblaLio.IEvaluation Unwrap(string argName, DocObject wrapper)
        {
            if (wrapper == null)
                return null;
            OblaLio.IEvaluation result = wrapper.RawSubject;
            if (result.IsDeleted)
                throw Argument.ObjectIsNotDeletedViolation(argName);
            return result;
        }
        internal static ICollection<OblaLio.IEvaluation> Unwrap(string argName, ICollection<DocObject> wrappers)
        {
            return Collections.CollectionHelper.ConvertAll(wrappers, wrapper => DocObject.Unwrap(argName, wrapper));
        }
        internal static IList<OblaLio.IEvaluation> Unwrap(string argName, IList<DocObject> wrappers)
        {
            return Collections.ListHelper.ConvertAll(wrappers, wrapper => DocObject.Unwrap(argName, wrapper));
        }

        public Document Document
        {
            // Uses RawSubject, so the owning document can still be read after the object itself is
            // deleted.
            get { return Result(Access.Read, UseThread.Any, () => OblaLio.Api.V4.Document.Wrap(this.RawSubject.Context.Document)); }
        }

        public DocObject Root
        {
            get { return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetRoot(this)); }
        }
	
        public DocObject Parent
        {
            get { return Result(Access.Read, UseThread.Any, () => DocObject.Wrap(DocObject.GetInternalParent(this.Subject))); }
        }

        /// <summary>
        /// A design, drawing or presentation parent is reported as no parent. A sketch curve
        /// container is skipped over to its own parent, except when it is a drawing sheet, which
        /// stays visible as the parent.
        /// </summary>
        internal static OblaLio.IEvaluation GetInternalParent(OblaLio.IEvaluation subject)
        {
            OblaLio.IEvaluation result = subject.Parent;
            if (result is OblaLio.IDesign ||
                result is OblaLio.Drawing.IDrawing ||
                result is OblaLio.IPresentation)
                return null;
            if (result is OblaLio.Sketch.ISketchCurveContainer && !(result is OblaLio.Drawing.DrawingSheet))
                result = result.Parent;
            return result;
        }

        IDocObject IDocObject.Parent
        {
            get { return this.Parent; }
        }

        public TDocObjectMaster GetParent<TDocObjectMaster>() where TDocObjectMaster : DocObject
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetParent<TDocObjectMaster>(this));
        }

        TDocObject IDocObject.GetParent<TDocObject>()
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetParent<TDocObject>(this));
        }

        public ICollection<DocObject> Children
        {
            get { return Result(Access.Read, UseThread.Any, () => DocObject.Wrap(Subject.GetChildren<OblaLio.IEvaluation>()));  }
        }

        ICollection<IDocObject> IDocObject.Children
        {
            get { return Result(Access.Read, UseThread.Any, () => DocObjectGeneral.Wrap(Subject.GetChildren<OblaLio.IEvaluation>())); }
        }


        public ICollection<TDocObjectMaster> GetChildren<TDocObjectMaster>() where TDocObjectMaster : DocObject
        {
            // Filters the wrapped Children, so only children whose wrapper is of the requested
            // type come back. An empty collection is returned when none match.
            return Result(Access.Read, UseThread.Any, () => OblaLio.Collections.CollectionHelper.Filter<DocObject, TDocObjectMaster>(Children));
        }

        ICollection<TDocObject> IDocObject.GetChildren<TDocObject>()
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetChildren<TDocObject>(this));
        }

        public Moniker<DocObject> Moniker
        {
            get { return OblaLio.Api.V4.Moniker<DocObject>.GetMoniker(this.Subject); }
        }

        Moniker<IDocObject> IDocObject.Moniker
        {
            get { return OblaLio.Api.V4.Moniker<IDocObject>.GetMoniker(this.Subject); }
        }

        /// <summary>
        /// A master object is not an occurrence. So it has no original, it is its own master, and
        /// it maps to its master with an identity transform and an empty instance path.
        /// </summary>
        IDocObject IDocObject.Original
        {
            get { return null; }
        }

        DocObject IDocObject.Master
        {
            get { return this; }
        }

        Matrix IDocObject.TransformToMaster
        {
            get { return Matrix.Identity; }
        }

        IList<Instance> IDocObject.PathToMaster
        {
            get { return OblaLio.Collections.EmptyList<Instance>.Default; }
        }

        Instance IDocObject.Instance
        {
            get { return null; }
        }

        public IDocObject GetOccurrence(IList<Instance> instancePath)
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetOccurrence(this, instancePath));
        }
        public IDocObject GetOccurrence(Instance instance)
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetOccurrence(this, instance));
        }

        public IDocObject GetOccurrence(IDocObject companionOcc)
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetOccurrence(this, companionOcc));
        }


        /// <summary>
        /// Objects without a definition report UpdateState.Empty rather than null.
        /// </summary>
        public UpdateState UpdateState
        {
            get
            {
                return Result(Access.Read, UseThread.Any,
                       delegate
                        {
                            OblaLio.IDefinition defn = this.Subject.Definition;
                            if (defn == null)
                                return UpdateState.Empty;

                            OblaLio.Modeler.ObjectId id = defn.UpdateState;
                            return new UpdateState(id.VersionIndex, id.Value);
                        });
            }
        }

        public void Delete()
        {
            // Must run on the main thread because deletion goes through a command bound to the
            // active interaction window.
            Execute(Access.Write, UseThread.Main, delegate
            {
                OblaLio.Commands.DeleteObjectsCommand.Execute(OblaLio.UserInterface.InteractionWindow.ActiveWindow, new[] { this.Subject });
            });
        }

        public bool IsDeleted
        {
            // Reads RawSubject on purpose. Subject would throw for a deleted object instead of
            // returning true.
            get { return Result(Access.Read, UseThread.Any, () => this.RawSubject.IsDeleted); }
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "We deal with objects so it makes sense to use the term object here.")]
        [Extension(typeof(OblaLio.Evaluation))]
        internal class Creator : WrapperCreator<OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                return new DocObject(subject);
            }
        }
    }
}
