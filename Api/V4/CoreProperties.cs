using System;


namespace OblaLio.Api.V4
{
    /// <summary>
    /// Set of common built-in properties for document.
    /// </summary>
    public class CoreProperties : RemoteObject
    {
        readonly IDocument doc;
        /// <summary>
        /// Holds the document, not a snapshot, so every read reflects current values.
        /// </summary>
        internal CoreProperties(IDocument doc)
        {
            this.doc = doc;
        }

        /// <summary>
        /// The purpose/value of this document.
        /// </summary>
        public string Category
        {
            get
            {
                // The field is copied to a local before capture; every accessor below follows the
                // same pattern.
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Category;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                // Throws from GetDocumentSettings if the document has no settings, so a document
                // that cannot take custom properties cannot take these writes either.
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Category, value);
                });
            }
        }
        /// <summary>
        /// Completion status of this document (for example, Draft or Reviewed).
        /// </summary>
        public string ContentStatus
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.ContentStatus;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.ContentStatus, value);
                });
            }
        }
        /// <summary>
        /// Nature/purpose of this document.
        /// </summary>
        public string ContentType
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.ContentType;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.ContentType, value);
                });
            }
        }
        /// <summary>
        /// Date and time that document was created.
        /// </summary>
        public DateTime? Created
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Created;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    // Null clears the date; the nullable value is passed unchanged to the
                    // settings.
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Created, value);
                });
            }
        }
        /// <summary>
        /// Person/entity that created or owns this document.
        /// </summary>
        public string Creator
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Creator;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Creator, value);
                });
            }
        }
        /// <summary>
        /// Description of this document.
        /// </summary>
        public string Description
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Description;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Description, value);
                });
            }
        }
        /// <summary>
        /// Unique identifier of this document.
        /// </summary>
        public string Identifier
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Identifier;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Identifier, value);
                });
            }
        }

        /// <summary>
        /// Keyword(s) identifying this document.
        /// </summary>
        public string Keywords
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Keywords;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Keywords, value);
                });
            }
        }
        /// <summary>
        /// Primary language of this document.
        /// </summary>
        public string Language
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Language;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Language, value);
                });
            }
        }
        /// <summary>
        /// Name of the person who made the most recent modification to this document.
        /// </summary>
        public string LastModifiedBy
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.LastModifiedBy;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.LastModifiedBy, value);
                });
            }
        }
        /// <summary>
        /// Date and time that the document was last printed.
        /// </summary>
        public DateTime? LastPrinted
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.LastPrinted;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.LastPrinted, value);
                });
            }
        }
        /// <summary>
        /// Date and time when a change in this document was most recently saved.
        /// </summary>
        public DateTime? Modified
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Modified;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Modified, value);
                });
            }
        }
       
        /// <summary>
        /// Revision number of this document.
        /// </summary>
        public string Revision
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Revision;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Revision, value);
                });
            }
        }
        /// <summary>
        /// Primary and secondary topics addressed in this document.
        /// </summary>
        public string Subject
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Subject;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Subject, value);
                });
            }
        }
        /// <summary>
        /// Document title.
        /// </summary>
        public string Title
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Title;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Title, value);
                });
            }
        }
        /// <summary>
        /// Version number of this document.
        /// </summary>
        public string Version
        {
            get
            {
                IDocument docCapture = this.doc;
                return Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, delegate()
                {
                    return docCapture.Properties.Version;
                });
            }
            set
            {
                IDocument docCapture = this.doc;
                Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
                {
                    CustomProperty.GetDocumentSettings(docCapture).SetPropertyValue(DocumentPropertyName.Version, value);
                });
            }
        }
    }
}
