using System.Collections.Generic;
using OblaLio.Collections;
using OblaLio.Api.V4.Geometry;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Wraps a component of the design as an API instance; every member reads the underlying
    /// component through Subject, so a wrapper whose subject cannot be unwrapped fails on first use
    /// rather than at construction.
    /// </summary>
    public class Instance : DocObject, IInstance
    {
        internal Instance(OblaLio.IComponent subject)
            : base(subject)
        {

        }

        private OblaLio.IComponent Subject
        {
            get
            {
                // Unwraps under the argument name "this" so a failure reports the wrapper itself
                // rather than a caller's parameter.
                return Unwrap("this", this);
            }
        }
        #region Internal Stuff

        /// <summary>
        /// The cast assumes the registered creator for this subject type produces an Instance or a
        /// subclass; any other wrapper type throws InvalidCastException here.
        /// </summary>
        internal static new Instance Wrap(OblaLio.IComponent subject)
        {
            return (Instance)DocObject.Wrap(subject);
        }
        /// <summary>
        /// Converts element by element through the single-item Wrap, so each element gets the same
        /// cast and registration rules.
        /// </summary>
        internal static new System.Collections.Generic.ICollection<Instance> Wrap(System.Collections.Generic.ICollection<OblaLio.IComponent> subjects)
        {
            return CollectionHelper.ConvertAll<OblaLio.IComponent, Instance>(subjects, delegate(OblaLio.IComponent subject)
            {
                return Wrap(subject);
            });
        }
        internal static new System.Collections.Generic.IList<Instance> Wrap(System.Collections.Generic.IList<OblaLio.IComponent> subjects)
        {
            return ListHelper.ConvertAll<OblaLio.IComponent, Instance>(subjects, delegate(OblaLio.IComponent subject)
            {
                return Wrap(subject);
            });
        }
        /// <summary>
        /// The argument name is passed through so validation errors name the caller's parameter.
        /// </summary>
        internal static new OblaLio.IComponent Unwrap(string argName, Instance wrapper)
        {
            return (OblaLio.IComponent)DocObject.Unwrap(argName, wrapper);
        }
        internal static new System.Collections.Generic.ICollection<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.ICollection<Instance> wrappers)
        {
            return CollectionHelper.ConvertAll<Instance, OblaLio.IComponent>(wrappers, delegate(Instance wrapper)
            {
                return Unwrap(argName, wrapper);
            });
        }
        internal static new System.Collections.Generic.IList<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.IList<Instance> wrappers)
        {
            return ListHelper.ConvertAll<Instance, OblaLio.IComponent>(wrappers, delegate(Instance wrapper)
            {
                return Unwrap(argName, wrapper);
            });
        }
        #endregion

        public Moniker<Instance> Moniker
        {
            get
            {
                return Moniker<Instance>.GetMoniker(Subject);
            }
        }

        Moniker<IInstance> IInstance.Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<IInstance>.GetMoniker(Subject);
            }
        }

        /// <summary>
        /// An instance obtained directly from its component is its own master, so Master returns
        /// this and Original is null; occurrences reached through a path are the ones that differ.
        /// </summary>
        Instance IInstance.Master
        {
            get
            {
                return this;
            }
        }

        IInstance IInstance.Original
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// The cast to IInstance relies on the base class returning an occurrence that implements
        /// this interface for an instance subject.
        /// </summary>
        public IInstance GetOccurrence(IList<Instance> instancePath)
        {
            return (IInstance)base.GetOccurrence(instancePath);
        }
        public IInstance GetOccurrence(Instance instance)
        {
            return (IInstance)base.GetOccurrence(instance);
        }
        public IInstance GetOccurrence(IDocObject companionOcc)
        {
            return (IInstance)base.GetOccurrence(companionOcc);
        }
      
        public IDocObject Content
        {
            get
            {
                // Reads run under read access on any thread; the wrapper is built inside the
                // delegate so it sees the component as of that read.
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new RemoteObject.GetValue<IDocObject>(delegate()
                {
                    // SourceOccurrence is wrapped through the general wrapper, so the result may
                    // be any document object, not only a part.
                    return DocObjectGeneral.Wrap(Subject.SourceOccurrence);
                }));
            }
        }

        public DocObject Template
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new RemoteObject.GetValue<DocObject>(delegate()
                {
                    return DocObject.Wrap(Subject.Source);
                }));
            }
        }

        public OblaLio.Api.V4.Geometry.Matrix Placement
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, new RemoteObject.GetValue<OblaLio.Api.V4.Geometry.Matrix>(delegate()
                {
                    // The cast assumes every wrapped component also implements ITransformInstance;
                    // a subject that does not throws InvalidCastException.
                    return OblaLio.Api.V4.Geometry.Matrix.Wrap(((OblaLio.ITransformInstance)Subject).Transform);
                }));
            }
            set
            {
                // Scaling is rejected before any write starts, so a scaled matrix never reaches
                // the component and the placement stays unchanged.
                Argument.MatrixHasNoScale("value", value);
                RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    ((OblaLio.ITransformInstance)Subject).Transform = OblaLio.Api.V4.Geometry.Matrix.Unwrap("value", value);
                });
            }
        }

        /// <summary>
        /// Unlike setting Placement, which replaces the transform, this passes the matrix to the
        /// helper that applies it to the existing component; the same no-scale rule applies.
        /// </summary>
        public void Transform(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            Argument.MatrixHasNoScale("trans", trans);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
            {
                InstanceHelper.TransformComponent(Subject, OblaLio.Api.V4.Geometry.Matrix.Unwrap("trans", trans));
            });
        }
        #region Self Registration
        /// <summary>
        /// Registered for the same component type as Component.Creator; which wrapper a subject
        /// gets depends on how the extension lookup picks between them.
        /// </summary>
        [Extension(typeof(OblaLio.Component))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new Instance((OblaLio.IComponent)subject);
            }
        }
        #endregion
    }
}
