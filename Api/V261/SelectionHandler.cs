/*
 * Base for an add-in's handling of selected objects of one document type. Each virtual member has
 * a neutral default: no selection results, a null toolbar layout, tool activation allowed, and no
 * tool on full edit.
 */
using System;
using System.Collections.Generic;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    public abstract class SelectionHandler<TDocObject> : KeepAliveObject where TDocObject : class, IDocObject
    {
        /// <summary>
        /// Gives the handled type as a runtime Type, for code that holds the handler without its
        /// type argument.
        /// </summary>
        internal Type Type
        {
            get
            {
                return typeof(TDocObject);
            }
        }
        public virtual ICollection<SelectionResult> CreateSelectionResults(TDocObject selectedObject)
        {
            return OblaLio.Collections.EmptyCollection<SelectionResult>.Default;
        }

        public virtual string GetToolbarLayout(ICollection<TDocObject> selectedObjects)
        {
            return null;
        }
        public virtual bool ActivateToolOnSelection(TDocObject selectedObject)
        {
            return true;
        }
        public virtual Tool GetToolOnFullEdit(TDocObject selectedObject)
        {
            return null;
        }
    }
}
