/*
 * Public wrapper for a document layer. The static Wrap and Unwrap pairs convert between the
 * internal ILayer and Layer, and creation goes through a fresh LayerSingleCall. Visibility, colour
 * and name reads and writes run through Result or Execute. Renaming and creation share one rule:
 * no two layers in a presentation have the same name. Renaming also refuses the default layer. The
 * explicit IWrapper_IHasLayer.Subject lets LayerHelper reach the internal object.
 */
using System;
using System.Collections.Generic;
using OblaLio.Collections;
using System.Drawing;
using UIAppearanceHelper = OblaLio.UserInterface.AppearanceHelper;

namespace OblaLio.Api.V4
{
    public class Layer : DocObject, ILayer, IWrapper_IHasLayer
    {
        #region Construction
        internal Layer(OblaLio.ILayer subject)
            : base(subject)
        {
        }

        private OblaLio.ILayer Subject
        {
            get
            {
                return Unwrap("this", this);
            }
        }

        internal new static Layer Wrap(OblaLio.ILayer subject)
        {
            return (Layer)DocObject.Wrap(subject);
        }

        internal new static ICollection<Layer> Wrap(ICollection<OblaLio.ILayer> subjects)
        {
            return CollectionHelper.ConvertAll(subjects, Wrap);
        }

        internal new static IList<Layer> Wrap(IList<OblaLio.ILayer> subjects)
        {
            return ListHelper.ConvertAll(subjects, Wrap);
        }

        internal new static OblaLio.ILayer Unwrap(String argName, Layer wrapper)
        {
            return (OblaLio.ILayer)DocObject.Unwrap(argName, wrapper);
        }

        internal new static ICollection<OblaLio.ILayer> Unwrap(String argName, ICollection<Layer> wrappers)
        {
            return CollectionHelper.ConvertAll(wrappers,
               delegate(Layer wrapper)
               {
                   return Unwrap(argName, wrapper);
               });
        }

        internal new static IList<OblaLio.ILayer> Unwrap(String argName, IList<Layer> wrappers)
        {
            return ListHelper.ConvertAll(wrappers,
               delegate(Layer wrapper)
               {
                   return Unwrap(argName, wrapper);
               });
        }

        /// <summary>
        /// Registers this creator for OblaLio.Layer subjects so DocObject.Wrap can build Layer
        /// wrappers.
        /// </summary>
        [Extension(typeof(OblaLio.Layer))]
        internal class Creator : WrapperCreator<OblaLio.IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(OblaLio.IEvaluation subject)
            {
                return new Layer((OblaLio.ILayer) subject);
            }
        }
        #endregion

        #region IDeletable Members
        public Moniker<Layer> Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<Layer>.GetMoniker(Subject);
            }
        }

        Moniker<ILayer> ILayer.Moniker
        {
            get
            {
                return OblaLio.Api.V4.Moniker<ILayer>.GetMoniker(Subject);
            }
        }
        #endregion

        #region IDocObject Members
        /// <summary>
        /// A layer wrapped directly is its own master and has no original. GetOccurrence only
        /// narrows the base result to ILayer.
        /// </summary>
        Layer ILayer.Master
        {
            get
            {
                return this;
            }
        }

        ILayer ILayer.Original
        {
            get
            {
                return null;
            }
        }

        new public ILayer GetOccurrence(IList<Instance> instancePath)
        {
            return (ILayer)base.GetOccurrence(instancePath);
        }

        new public ILayer GetOccurrence(Instance instance)
        {
            return (ILayer)base.GetOccurrence(instance);
        }

        new public ILayer GetOccurrence(IDocObject companionOcc)
        {
            return (ILayer)base.GetOccurrence(companionOcc);
        }
        #endregion

        #region ILayer Members
        /// <summary>
        /// A new LayerSingleCall is made on each access; Create hands all its work to it.
        /// </summary>
        private static LayerSingleCall SingleCall
        {
            get
            {
                return new LayerSingleCall();
            }
        }

        public static Layer Create(Layer companion, String name, Color color)
        {
            return SingleCall.Create(companion, name, color);
        }

        /// <summary>
        /// context has to be a DocObject, or the cast throws. A null from the appearance lookup
        /// reads as visible.
        /// </summary>
        public bool IsVisible(IAppearanceContext context)
        {
            bool? visible = Result<bool?>(Access.Read, UseThread.Any,
               delegate
               {
                   return UIAppearanceHelper.IsVisible((OblaLio.IHasVisibility)Subject, (IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context));
               });
            return visible ?? true;
        }

        public void SetVisible(IAppearanceContext context, Boolean visible)
        {
            Execute(Access.Write, UseThread.Any,
               delegate
               {
                   VisibilityHelper.SetVisible(this, context, visible);
               });
        }

        /// <summary>
        /// Falls back to Color.Black when the lookup gives no colour.
        /// </summary>
        public Color GetColor(IAppearanceContext context)
        {
            Color? color = Result<Color?>(Access.Read, UseThread.Any,
               delegate
               {
                   return UIAppearanceHelper.GetColor((OblaLio.IHasLayer)Subject, (IHasVisualOverride)DocObject.Unwrap("context", (DocObject)context));
               });
            return color ?? Color.Black;
        }

        public void SetColor(IAppearanceContext context, Color color)
        {
            Execute(Access.Write, UseThread.Any,
               delegate
               {
                   ColorHelper.SetColor(this, context, color);
               });
        }
        #endregion

        #region IHasName Members
        public String Name
        {
            get
            {
                return Result(Access.Read, UseThread.Any,
                   delegate
                   {
                       return NameHelper.GetName(this);
                   });
            }
            set
            {
                Execute(Access.Write, UseThread.Any,
                   delegate
                   {
                       // The presentation holding this layer is looked up first, because both the
                       // default-layer check and the duplicate scan need it.
                       OblaLio.ILayer internalWrapper = Subject;
                       IPresentation internalView = Presentation.GetPresentation(internalWrapper);
                       if (internalWrapper == internalView.DefaultLayer)
                           throw new InvalidOperationException("The default layer cannot be renamed.");

                       // Names compare with ==, an ordinal, case-sensitive match. With layers
                       // named A and B, renaming B to A throws, renaming B to B returns with no
                       // change, and renaming B to a goes ahead.
                       foreach (OblaLio.ILayer allLayer in internalView.Layers)
                       {
                           if (allLayer.Name == value)
                           {
                               if (allLayer == internalWrapper)
                                   return;

                               throw NameAlreadyExists;
                           }
                       }

                       NameHelper.SetName(this, value);
                   });
            }
        }

        /// <summary>
        /// Builds a new exception on each read, so each throw has its own stack trace.
        /// LayerSingleCall.Create throws it too.
        /// </summary>
        internal static Exception NameAlreadyExists
        {
            get
            {
                return new InvalidOperationException("Another layer in the document already has the specified name.");
            }
        }
        #endregion

        public void Delete()
        {
            throw new NotSupportedException("Use Window.DeleteLayers instead.");
        }

        /// <summary>
        /// Hands the internal layer, as an IHasLayer, to LayerHelper.
        /// </summary>
        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get
            {
                return Subject;
            }
        }
    }
}
