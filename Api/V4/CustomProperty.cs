using System;

namespace OblaLio.Api.V4
{
    /// <summary>
    /// A document custom property of name/value pair.
    /// </summary>
    public class CustomProperty : RemoteObject, IDeletable
    {
        readonly IDocument doc;
        readonly Guid id;

        #region Static stuff

        static CustomPropertySingleCall SingleCall
        {
            get
            {
                return new CustomPropertySingleCall();
            }
        }
        /// <summary>
        /// Creates a custom string property for a document.
        /// </summary>
        /// <param name="doc">Document in which to create the custom property.</param>
        /// <param name="name">Name of the document custom property.
        /// Cannot be a duplicate name and must not contain leading or trailing whitespace.</param>
        /// <param name="value">String value of the document custom property.</param>
        public static CustomProperty Create(Document doc, string name, string value)
        {
            return SingleCall.Create(doc, name, value);
        }
        /// <summary>
        /// Creates a custom Boolean property for a document.
        /// </summary>
        /// <param name="doc">Document in which to create the custom property.</param>
        /// <param name="name">Name of the document custom property.
        /// Cannot be a duplicate name and must not contain leading or trailing whitespace.</param>
        /// <param name="value">Boolean value of the document custom property.</param>
        public static CustomProperty Create(Document doc, string name, bool value)
        {
            return SingleCall.Create(doc, name, value);
        }
        /// <summary>
        /// Creates a custom numeric property for a document.
        /// </summary>
        /// <param name="doc">Document in which to create the custom property.</param>
        /// <param name="name">Name of the document custom property.
        /// Cannot be a duplicate name and must not contain leading or trailing whitespace.</param>
        /// <param name="value">Double value of the document custom property.</param>
        public static CustomProperty Create(Document doc, string name, double value)
        {
            return SingleCall.Create(doc, name, value);
        }
        /// <summary>
        /// Creates a custom date property for a document.
        /// </summary>
        /// <param name="doc">Document in which to create the custom property.</param>
        /// <param name="name">Name of the document custom property.
        /// Cannot be a duplicate name and must not contain leading or trailing whitespace.</param>
        /// <param name="value">Date value of the document custom property.</param>
        public static CustomProperty Create(Document doc, string name, DateTime value)
        {
            return SingleCall.Create(doc, name, value);
        }
       
        #endregion

        internal CustomProperty(IDocument doc, Guid id)
        {
            this.doc = doc;
            this.id = id;
        }

        /// <summary>
        /// Linear search of the document's properties by Id on every access; null means the
        /// property is gone.
        /// </summary>
        private OblaLio.CustomDocumentProperty RawSubject
        {
            get
            {
                foreach (OblaLio.CustomDocumentProperty prop in doc.CustomProperties.Properties)
                {
                    if (prop.Id == id)
                    {
                        return prop;
                    }
                }
                return null;
            }
        }

        internal OblaLio.CustomDocumentProperty Subject
        {
            get
            {
                OblaLio.CustomDocumentProperty prop = RawSubject;
                if (prop != null)
                {
                    return prop;
                }
                // Throws when the property was deleted, so every member but IsDeleted fails on a
                // deleted handle.
                throw Argument.ObjectIsNotDeletedViolation("this");
            }
        }

        internal IDocument Document
        {
            get
            {
                return doc;
            }
        }

        /// <summary>
        /// Name of the property.
        /// </summary>
        public string Name
        {
            get
            {
                CustomProperty property = this;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return property.Subject.Name;
                });
            }
        }
        /// <summary>
        /// Value of the property. May be a string, Boolean, double, or DateTime value.
        /// </summary>
        public object Value
        {
            get
            {
                // Like Name, this reads the document through a read-access call.
                CustomProperty property = this;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                OblaLio.CustomDocumentProperty rawProp = property.Subject;
                CustomDocumentTextProperty textProp = rawProp as CustomDocumentTextProperty;
                if (textProp != null)
                    return (object)textProp.Value;
                CustomDocumentBoolProperty boolProp = rawProp as CustomDocumentBoolProperty;
                if (boolProp != null)
                    return boolProp.Value;
                CustomDocumentNumberProperty numProp = rawProp as CustomDocumentNumberProperty;
                if (numProp != null)
                    return numProp.Value;
                CustomDocumentDateProperty dateProp = rawProp as CustomDocumentDateProperty;
                if (dateProp != null)
                    return dateProp.Value;
                // Reached only for a property type outside the four created by this API.
                return null;
                });
            }
            set
            {
                // Null is rejected; the type is checked by the settings call, not here.
                Argument.ObjectIsNotNull("value", value);
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    GetDocumentSettings(this.Document).SetCustomPropertyValue(this.Subject, value);
                });
            }
        }

        internal static IDocumentSettings GetDocumentSettings(IDocument doc)
        {
            // The settings come from the document's context; a document without them cannot hold
            // custom properties.
            IDocumentSettings settings = DocumentSettings.GetDocumentSettings(DocManager.Instance.GetContext(doc));
            if (settings == null)
                throw Error.UnexpectedCase("The document does not support custom properties.");
            return settings;
        }
        /// <summary>
        /// Deletes this property from its document.
        /// </summary>
        public void Delete()
        {
            // Throws if already deleted, because Subject checks that first; deleting twice is an
            // error.
            Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
            {
                GetDocumentSettings(this.Document).RemoveCustomProperty(this.Subject);
            });
        }
        /// <summary>
        /// True if this property has been deleted.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return (this.RawSubject == null);
            }
        }
    }
}
