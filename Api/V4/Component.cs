using System.Collections.Generic;
using OblaLio.Api.V4.Geometry;
using OblaLio.Collections;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// Instance of a Part in the Assembly document.
    /// </summary>
    public class Component : Instance, IComponent
    {
        internal Component(OblaLio.IComponent subject)
            : base(subject)
        {

        }

        private OblaLio.IComponent Subject
        {
            get
            {
                // Hides the base Subject only to keep the same unwrap-as-"this" behaviour at this
                // type.
                return Unwrap("this", this);
            }
        }
        #region Internal Stuff
        
        internal static new Component Wrap(OblaLio.IComponent subject)
        {
            // Goes through Instance.Wrap and casts again, so a subject whose registered wrapper is
            // a plain Instance throws InvalidCastException here.
            return (Component)Instance.Wrap(subject);
        }
        internal static new System.Collections.Generic.ICollection<Component> Wrap(System.Collections.Generic.ICollection<OblaLio.IComponent> subjects)
        {
            return CollectionHelper.ConvertAll<OblaLio.IComponent, Component>(subjects, delegate(OblaLio.IComponent subject)
            {
                return Wrap(subject);
            });
        }
        internal static new System.Collections.Generic.IList<Component> Wrap(System.Collections.Generic.IList<OblaLio.IComponent> subjects)
        {
            return ListHelper.ConvertAll<OblaLio.IComponent, Component>(subjects, delegate(OblaLio.IComponent subject)
            {
                return Wrap(subject);
            });
        }
        internal static new OblaLio.IComponent Unwrap(string argName, Component wrapper)
        {
            return (OblaLio.IComponent)Instance.Unwrap(argName, wrapper);
        }
        internal static new System.Collections.Generic.ICollection<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.ICollection<Component> wrappers)
        {
            return CollectionHelper.ConvertAll<Component, OblaLio.IComponent>(wrappers, delegate(Component wrapper)
            {
                return Unwrap(argName, wrapper);
            });
        }
        internal static new System.Collections.Generic.IList<OblaLio.IComponent> Unwrap(string argName, System.Collections.Generic.IList<Component> wrappers)
        {
            return ListHelper.ConvertAll<Component, OblaLio.IComponent>(wrappers, delegate(Component wrapper)
            {
                return Unwrap(argName, wrapper);
            });
        }
        #endregion Internal Stuff

        public new Moniker<Component> Moniker
        {
            get
            {
                return Moniker<Component>.GetMoniker(Subject);
            }
        }

        Moniker<IComponent> IComponent.Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<IComponent>.GetMoniker(Subject);
            }
        }

        Component IComponent.Master
        {
            get
            {
                return this;
            }
        }

        IComponent IComponent.Original
        {
            get
            {
                return null;
            }
        }

        public new IComponent GetOccurrence(IList<Instance> instancePath)
        {
            return (IComponent)base.GetOccurrence(instancePath);
        }
        public new IComponent GetOccurrence(Instance instance)
        {
            return (IComponent)base.GetOccurrence(instance);
        }
        public new IComponent GetOccurrence(IDocObject companionOcc)
        {
            return (IComponent)base.GetOccurrence(companionOcc);
        }

        /// <summary>
        /// A new helper is created on every access; it carries no state between calls.
        /// </summary>
        static ComponentSingleCall SingleCall
        {
            get
            {
                return new ComponentSingleCall();
            }
        }

        public static Component Create(Part parent, Part template)
        {
            return SingleCall.Create(parent, template);
        }
        public static Component CreateFromFile(Part parent, string path, bool strictImport)
        {
            return SingleCall.CreateFromFile(parent, path, strictImport);
        }

        /// <summary>
        /// The path is checked before any write, and the replacement runs on the main thread,
        /// unlike most writes here which may run on any thread.
        /// </summary>
        public void ReplaceFromFile(string path)
        {
            Argument.PathIsValid("path", path);
            RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate()
            {
                ApplicationManager.Application.ReplaceComponent(Subject, path);
            });
        }

        /// <summary>
        /// The part that contains this instance.
        /// </summary>
        public new Part Parent
        {
            get
            {
                return (Part)base.Parent;
            }
        }
        /// <summary>
        /// Explicit interface member forwarding to the public Parent, so both views throw the same
        /// cast error for a non-part parent.
        /// </summary>
        IPart IComponent.Parent
        {
            get
            {
                return Parent;
            }
        }
        /// <summary>
        /// Source (or master) of an instance
        /// </summary>
        public new IPart Content
        {
            get
            {
                return (IPart)base.Content;
            }
        }
        /// <summary>
        /// The master or source part
        /// </summary>
        public new Part Template
        {
            get
            {
                return (Part)base.Template;
            }
        }
        #region Self Registration
        /// <summary>
        /// Same registration key as Instance.Creator; both claim the same component type.
        /// </summary>
        [Extension(typeof(OblaLio.Component))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new Component((OblaLio.IComponent)subject);
            }
        }
        #endregion
    }
}
