namespace OblaLio.Api.V4
{
    /// <summary>
    /// Represents an instance of a part or component.
    /// </summary>
    internal class InstanceGeneral : DocObjectGeneral,
        IInstance
    {
        /// <summary>
        /// Internal constructor. It is normally reached through the Creator registered for
        /// OblaLio.IComponent.
        /// </summary>
        internal InstanceGeneral(OblaLio.IComponent subject)
            : base(subject)
        {
        }

        internal new OblaLio.IComponent RawSubject
        {
            get
            {
                return ((OblaLio.IComponent) (base.RawSubject));
            }
        }

        private OblaLio.IComponent Subject
        {
            get
            {
                // Unwrap goes through DocObjectGeneral, which decides how a disposed or invalid
                // subject is handled.
                return Unwrap("this", this);
            }
        }

        /// <summary/>
        internal static IInstance Wrap(OblaLio.IComponent subject)
        {
            // The wrapper type comes from whichever Creator is registered for the subject, and the
            // result is then cast to IInstance.
            return ((IInstance) (DocObjectGeneral.Wrap(subject)));
        }

        /// <summary/>
        internal static System.Collections.Generic.ICollection<IInstance> Wrap(System.Collections.Generic.ICollection<OblaLio.IComponent> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary/>
        internal static System.Collections.Generic.IList<IInstance> Wrap(System.Collections.Generic.IList<OblaLio.IComponent> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary/>
        internal static OblaLio.IComponent Unwrap(string argName, IInstance wrapper)
        {
            return ((OblaLio.IComponent) (DocObjectGeneral.Unwrap(argName, wrapper)));
        }

        /// <summary/>
        internal static System.Collections.Generic.ICollection<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.ICollection<IInstance> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary/>
        internal static System.Collections.Generic.IList<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.IList<IInstance> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        #region IInstance Members

        /// <summary>
        /// Gets the Moniker.
        /// </summary>
        public Moniker<IInstance> Moniker
        {
            get
            {
                // The moniker is built from the current subject every time it is read.
                return OblaLio.Api.V4.Moniker<IInstance>.GetMoniker(Subject);
            }
        }

        /// <summary>
        /// Gets the original instance.
        /// </summary>
        public new IInstance Original
        {
            get
            {
                // These typed properties only cast the base result. A base result of another type
                // would cause an invalid cast.
                return ((IInstance) (base.Original));
            }
        }

        /// <summary>
        /// Gets the master DocObject.
        /// </summary>
        public new Instance Master
        {
            get
            {
                return ((Instance) (base.Master));
            }
        }

        /// <summary>
        /// Gets an occurrence of this DocObject similarly placed in different components.
        /// </summary>
        /// <param name="instancePath">At the root level of each component in the <paramref name="instancePath"/>.</param>
        public new IInstance GetOccurrence(System.Collections.Generic.IList<Instance> instancePath)
        {
            return ((IInstance) (base.GetOccurrence(instancePath)));
        }

        /// <summary>
        /// Gets an occurrence of this DocObject similarly placed in different components.
        /// </summary>
        /// <param name="instance">An instance.</param>
        public new IInstance GetOccurrence(Instance instance)
        {
            return ((IInstance) (base.GetOccurrence(instance)));
        }

        /// <summary>
        /// Gets an occurrence of this DocObject similarly placed in different components.
        /// </summary>
        /// <param name="companionOcc">An occurrence that represents the same instance as this object.</param>
        public new IInstance GetOccurrence(IDocObject companionOcc)
        {
            return ((IInstance) (base.GetOccurrence(companionOcc)));
        }
        /// <summary>
        /// Gets the content.
        /// </summary>
        public IDocObject Content
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () =>
                {
                    // The content is the component's source occurrence, wrapped as a general
                    // document object.
                    return OblaLio.Api.V4.DocObjectGeneral.Wrap(Subject.SourceOccurrence);
                });
            }
        }

        /// <summary>
        /// Transforms the instance.
        /// </summary>
        /// <param name="trans">The transformation matrix.</param>
        public void Transform(OblaLio.Api.V4.Geometry.Matrix trans)
        {
            // This uses plain Write access, not PermittedWrite like the command setters.
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () =>
            {
                // The matrix is unwrapped under the name "trans", so a bad matrix is reported
                // against that parameter.
                OblaLio.Api.V4.InstanceHelper.TransformComponent(Subject,
                    OblaLio.Api.V4.Geometry.Matrix.Unwrap("trans", trans));
            });
        }
        #endregion

        /// <summary>
        /// Wrapper creator class that creates a wrapper of this type.
        /// </summary>
        [Extension(typeof(OblaLio.IComponent))]
        internal new class Creator : WrapperCreator<OblaLio.IEvaluation, OblaLio.Api.V4.IDocObject>
        {
            /// <summary/>
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                // This Creator and the one in ComponentGeneral are both registered for
                // OblaLio.IComponent. The registration system decides which one is used.
                return new InstanceGeneral((OblaLio.IComponent) subject);
            }
        }
    }
}
