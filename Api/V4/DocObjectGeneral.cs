namespace OblaLio.Api.V4
{
    using System.Collections.Generic;

    /// <summary>
    /// General wrapper exposing an IEvaluation to add-ins; every public member goes through Execute
    /// or Result.
    /// </summary>
    internal class DocObjectGeneral : RemoteObject, IDocObjectWrapper
    {
        /// <summary>
        /// Registered for IEvaluation; more specific subjects get their own Creator, as
        /// CoordinateAxisGeneral does.
        /// </summary>
        [Extension(typeof (IEvaluation))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new DocObjectGeneral(subject);
            }
        }

        private readonly IEvaluation subject;

        #region Methods

        internal static IDocObject CreateWrapper(IEvaluation subject)
        {
            return DocObjectFactory.CreateWrapper(subject);
        }

        #endregion Methods

        #region Constructors

        internal DocObjectGeneral(IEvaluation subject)
        {
            this.subject = subject;
        }

        #endregion Constructors

        #region properties

        internal IEvaluation RawSubject
        {
            get { return subject; }
        }

        /// <summary>
        /// Unwrap reads this member to get the subject without checking it.
        /// </summary>
        IEvaluation IRawWrapper_IEvaluation.RawSubject
        {
            get { return RawSubject; }
        }

        /// <summary>
        /// Throws through Unwrap if the subject has been deleted; use RawSubject where deleted
        /// objects must stay readable.
        /// </summary>
        private IEvaluation Subject
        {
            get { return Unwrap("this", this); }
        }

        IEvaluation IWrapper_IEvaluation.Subject
        {
            get { return Subject; }
        }

        #endregion properties

        #region Wrap/Unwrap

        internal static IDocObject Wrap(IEvaluation subject)
        {
            return CreateWrapper(subject);
        }

        internal static ICollection<IDocObject> Wrap(ICollection<IEvaluation> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal static IList<IDocObject> Wrap(IList<IEvaluation> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary>
        /// Null maps to null; a deleted subject throws an argument error that names argName. The
        /// wrapper must implement IRawWrapper_IEvaluation, or the cast throws.
        /// </summary>
        internal static IEvaluation Unwrap(string argName, IDocObject wrapper)
        {
            if (wrapper == null)
            {
                return null;
            }
            IEvaluation subject = ((IRawWrapper_IEvaluation) wrapper).RawSubject;
            if (subject.IsDeleted)
            {
                throw Argument.ObjectIsNotDeletedViolation(argName);
            }
            return subject;
        }

        internal static ICollection<IEvaluation> Unwrap(string argName, ICollection<IDocObject> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        internal static IList<IEvaluation> Unwrap(string argName, IList<IDocObject> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        #endregion Wrap/Unwrap

        public Document Document
        {
            get { return Result(Access.Read, UseThread.Any, () => OblaLio.Api.V4.Document.Wrap(RawSubject.Context.Document)); }
        }

        public DocObject Root
        {
            get { return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetRoot(this)); }
        }

        public IDocObject Parent
        {
            get
            {
                return Result(Access.Read,
                              UseThread.Any,
                              () =>
                              {
                                  IEvaluation subject = Subject;
                                  IEvaluation parent = DocObject.GetInternalParent(subject);
                                  IOccurrence occ = subject as IOccurrence;
                                  // Only when no internal parent exists does an occurrence fall
                                  // back to its immediate instance.
                                  if (parent == null && occ != null)
                                  {
                                      parent = occ.ImmediateInstance;
                                  }
                                  return Wrap(parent);
                              });
            }
        }

        public TDocObject GetParent<TDocObject>() where TDocObject : class, IDocObject
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetParent<TDocObject>(this));
        }

        public ICollection<IDocObject> Children
        {
            get
            {
                return Result(Access.Read,
                              UseThread.Any,
                              () =>
                              {
                                  IEvaluation subject = Subject;
                                  IList<IEvaluation> children = subject.GetChildren<IEvaluation>();
                                  OblaLio.IInstance instance = subject as OblaLio.IInstance;
                                  if (instance != null)
                                  {
                                      // An instance with no children reports just its source
                                      // occurrence; otherwise the list is copied before appending
                                      // so the subject's own list is left unchanged.
                                      if (children.Count == 0)
                                      {
                                          children = OblaLio.Collections.ListHelper.Create((IEvaluation)instance.SourceOccurrence);
                                      }
                                      else
                                      {
                                          children = new List<IEvaluation>(children);
                                          children.Add(instance.SourceOccurrence);
                                      }
                                  }
                                  return Wrap(children);
                              });
            }
        }

        public ICollection<TDocObject> GetChildren<TDocObject>() where TDocObject : class, IDocObject
        {
            return Result(Access.Read, UseThread.Any, () => OblaLio.Collections.CollectionHelper.Filter<IDocObject, TDocObject>(GetChildren(typeof(TDocObject))));
        }

        /// <summary>
        /// Gets the children of the given type; a wrapper whose object has children that are not
        /// held as children of its subject overrides it.
        /// </summary>
        protected virtual IDocObject[] GetChildren(System.Type childType)
        {
            return DocObjectHelper.Filter<IDocObject>(Children, childType);
        }

        public Moniker<IDocObject> Moniker
        {
            // Reads Subject directly, outside Result, so no licence check runs here; a deleted
            // subject still throws.
            get { return Moniker<IDocObject>.GetMoniker(Subject); }
        }

        public IDocObject Original
        {
            get
            {
                return Result(Access.Read,
                              UseThread.Any,
                              () =>
                              {
                                  IOccurrence occurrence = Subject as IOccurrence;
                                  // Non-occurrences have no original and give null.
                                  return occurrence != null ? Wrap(occurrence.Original) : null;
                              });
            }
        }

        public DocObject Master
        {
            get
            {
                return Result(Access.Read,
                              UseThread.Any,
                              () => OblaLio.Api.V4.DocObject.Wrap(Occurrence.GetMaster(RawSubject)));
            }
        }

        public Geometry.Matrix TransformToMaster
        {
            get
            {
                return Result(Access.Read,
                              UseThread.Any,
                              () =>
                              {
                                  OblaLio.Geometry.Matrix transform = TransformOcc.GetTransformFromMaster(Subject);
                                  // The stored transform maps from master, so it is inverted to
                                  // give the transform to master.
                                  return Geometry.Matrix.Wrap(transform.Inverse);
                              });
            }
        }

        public IList<Instance> PathToMaster
        {
            get
            {
                return Result(Access.Read,
                              UseThread.Any,
                              () =>
                              {
                                  IList<OblaLio.IInstance> path = Occurrence.GetPathToMaster(Subject);
                                  return OblaLio.Api.V4.Instance.Wrap(OblaLio.Collections.ListHelper.DownCast
                                      <OblaLio.IInstance, OblaLio.IComponent>(path));
                              });
            }
        }

        public Instance Instance
        {
            get
            {
                return Result(Access.Read,
                              UseThread.Any,
                              () => OblaLio.Api.V4.Instance.Wrap(Occurrence.GetRootInstance(Subject)));
            }
        }

        public IDocObject GetOccurrence(Instance instance)
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetOccurrence(this, instance));
        }

        public IDocObject GetOccurrence(IList<Instance> instancePath)
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetOccurrence(this, instancePath));
        }

        public IDocObject GetOccurrence(IDocObject companionOcc)
        {
            return Result(Access.Read, UseThread.Any, () => DocObjectHelper.GetOccurrence(this, companionOcc));
        }

        public void Delete()
        {
            // Write access, so this throws unless a Command.Execute is running; the delete runs on
            // the main thread against the active window.
            Execute(Access.Write, UseThread.Main,
                    delegate { OblaLio.Commands.DeleteObjectsCommand.Execute(OblaLio.UserInterface.InteractionWindow.ActiveWindow, Subject); });
        }

        public bool IsDeleted
        {
            // Uses RawSubject because Subject would throw on a deleted object.
            get { return Result(Access.Read, UseThread.Any, () => RawSubject.IsDeleted); }
        }
    }

    internal abstract class WrapperCreator<TSubject, TWrapper>
    {
        public abstract TWrapper CreateWrapper(TSubject subject);
    }
}
