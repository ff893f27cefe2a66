namespace OblaLio.Api.V4
{
    /// <summary>
    /// Represents a component.
    /// </summary>
    internal class ComponentGeneral : InstanceGeneral,
        IComponent
    {
        /// <summary>
        /// The same component subject as InstanceGeneral, with its members given stronger
        /// IComponent types.
        /// </summary>
        internal ComponentGeneral(OblaLio.IComponent subject)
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
                // This resolves to ComponentGeneral.Unwrap, which casts by way of InstanceGeneral
                // and DocObjectGeneral.
                return Unwrap("this", this);
            }
        }

        /// <summary/>
        internal new static IComponent Wrap(OblaLio.IComponent subject)
        {
            // The cast to IComponent works only when the registered creator produced a
            // ComponentGeneral. Otherwise it throws.
            return ((IComponent) (InstanceGeneral.Wrap(subject)));
        }

        /// <summary/>
        internal new static System.Collections.Generic.ICollection<IComponent> Wrap(System.Collections.Generic.ICollection<OblaLio.IComponent> subjects)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary/>
        internal new static System.Collections.Generic.IList<IComponent> Wrap(System.Collections.Generic.IList<OblaLio.IComponent> subjects)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(subjects, Wrap);
        }

        /// <summary/>
        internal new static OblaLio.IComponent Unwrap(string argName, IComponent wrapper)
        {
            return ((OblaLio.IComponent) (InstanceGeneral.Unwrap(argName, wrapper)));
        }

        /// <summary/>
        internal new static System.Collections.Generic.ICollection<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.ICollection<IComponent> wrappers)
        {
            return OblaLio.Collections.CollectionHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        /// <summary/>
        internal new static System.Collections.Generic.IList<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.IList<IComponent> wrappers)
        {
            return OblaLio.Collections.ListHelper.ConvertAll(wrappers, wrapper => Unwrap(argName, wrapper));
        }

        #region IComponent Members

        /// <summary>
        /// Gets the Moniker.
        /// </summary>
        public new Moniker<IComponent> Moniker
        {
            get
            {
                // The moniker is typed as IComponent, and it hides the IInstance moniker from the
                // base class.
                return OblaLio.Api.V4.Moniker<IComponent>.GetMoniker(Subject);
            }
        }

        /// <summary>
        /// Gets the original instance.
        /// </summary>
        public new IComponent Original
        {
            get
            {
                return ((IComponent) (base.Original));
            }
        }

        /// <summary>
        /// Gets the master DocObject.
        /// </summary>
        public new Component Master
        {
            get
            {
                return ((Component) (base.Master));
            }
        }

        /// <summary>
        /// Gets an occurrence of this DocObject similarly placed in different components.
        /// </summary>
        /// <param name="instancePath">At the root level of each component in the <paramref name="instancePath"/>.</param>
        public new IComponent GetOccurrence(System.Collections.Generic.IList<Instance> instancePath)
        {
            return ((IComponent) (base.GetOccurrence(instancePath)));
        }

        /// <summary>
        /// Gets an occurrence of this DocObject similarly placed in different components.
        /// </summary>
        /// <param name="instance">An instance.</param>
        public new IComponent GetOccurrence(Instance instance)
        {
            return ((IComponent) (base.GetOccurrence(instance)));
        }

        /// <summary>
        /// Gets an occurrence of this DocObject similarly placed in different components.
        /// </summary>
        /// <param name="companionOcc">An occurrence that represents the same instance as this object.</param>
        public new IComponent GetOccurrence(IDocObject companionOcc)
        {
            return ((IComponent) (base.GetOccurrence(companionOcc)));
        }

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public IPart Parent
        {
            get
            {
                // The base parent is cast to IPart. A parent of any other type makes this throw.
                return ((IPart) (base.Parent));
            }
        }
        /// <summary>
        /// Gets the content.
        /// </summary>
        public new IPart Content
        {
            get
            {
                // This narrows InstanceGeneral.Content, the wrapped source occurrence, to IPart.
                return ((IPart) (base.Content));
            }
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
                // This competes with InstanceGeneral.Creator for the same subject type,
                // OblaLio.IComponent.
                return new ComponentGeneral((OblaLio.IComponent) subject);
            }
        }
    }
}
