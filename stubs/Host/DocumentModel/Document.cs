// Stand-in for the CAD application (host): plain documents and the document manager - a document holds its design, layers, settings, units and properties.
using System;
using System.Collections.Generic;
using System.IO;

namespace OblaLio
{
    public partial interface IDocument
    {
        bool IsModified { get; }
        bool IsComplete { get; }
        DocumentProperties Properties { get; }
        CustomDocumentProperties CustomProperties { get; }
        DocumentImportData ImportData { get; }
    }

    public partial class Document : IDocument
    {
        readonly EvalContext context;
        readonly Design design;
        readonly Presentation presentation;
        readonly DocumentSettings settings;
        readonly DocumentUnits units = new DocumentUnits();
        readonly DocumentProperties properties = new DocumentProperties();
        readonly CustomDocumentProperties customProperties = new CustomDocumentProperties();

        public static event EventHandler<SubjectEventArgs<IDocument>> DocumentCompleted;

        internal Document(string mainPartName)
        {
            context = new EvalContext(this);
            design = new Design(context);
            presentation = new Presentation(context);
            settings = new DocumentSettings(context, this);
            PartHelper.CreatePart(design, mainPartName, true);
        }

        public bool IsModified { get; internal set; }

        public bool IsComplete { get; private set; }

        public DocumentProperties Properties
        {
            get { return properties; }
        }

        public CustomDocumentProperties CustomProperties
        {
            get { return customProperties; }
        }

        // Where the document was imported from and when; empty for a document made here.
        public DocumentImportData ImportData { get; } = new DocumentImportData();

        internal IEvalContext Context
        {
            get { return context; }
        }

        internal Design Design
        {
            get { return design; }
        }

        internal Presentation Presentation
        {
            get { return presentation; }
        }

        internal DocumentSettings Settings
        {
            get { return settings; }
        }

        internal DocumentUnits Units
        {
            get { return units; }
        }

        internal void Complete()
        {
            if (IsComplete)
                return;
            IsComplete = true;
            EventHandler<SubjectEventArgs<IDocument>> handler = DocumentCompleted;
            if (handler != null)
                handler(null, new SubjectEventArgs<IDocument>(this));
        }

        public override string ToString()
        {
            return "Document " + design.RootPart;
        }
    }

    // Keeps the open documents and their paths; raises events when documents come and go.
    public sealed partial class DocManager
    {
        static readonly DocManager instance = new DocManager();
        readonly List<Document> documents = new List<Document>();
        readonly Dictionary<Document, string> paths = new Dictionary<Document, string>();
        int created;

        DocManager()
        {
        }

        public static DocManager Instance
        {
            get { return instance; }
        }

        public static event EventHandler<SubjectEventArgs<IDocument>> DocumentAdded;

        public static event EventHandler<SubjectEventArgs<IDocument>> DocumentRemoved;

        public ICollection<IDocument> Documents
        {
            get { return documents.ConvertAll(doc => (IDocument)doc); }
        }

        // A new, empty document whose main part is named after the number of documents created.
        public IDocument CreateDocument()
        {
            created++;
            var document = new Document("Design" + created);
            document.IsModified = false;
            documents.Add(document);
            Raise(DocumentAdded, document);
            document.Complete();
            return document;
        }

        public void CloseDocument(IDocument document)
        {
            var doc = (Document)document;
            if (!documents.Remove(doc))
                return;
            paths.Remove(doc);
            Raise(DocumentRemoved, doc);
        }

        public IEvalContext GetContext(IDocument document)
        {
            var doc = document as Document;
            return doc != null ? doc.Context : null;
        }

        public IDocument GetDocument(string path)
        {
            string fullPath = Path.GetFullPath(path);
            foreach (KeyValuePair<Document, string> entry in paths)
            {
                if (string.Equals(entry.Value, fullPath, StringComparison.OrdinalIgnoreCase))
                    return entry.Key;
            }
            return null;
        }

        public string GetDocumentPath(IDocument document)
        {
            string path;
            return paths.TryGetValue((Document)document, out path) ? path : null;
        }

        public void SetDocumentPath(IDocument document, string path)
        {
            var doc = (Document)document;
            paths[doc] = Path.GetFullPath(path);
            doc.IsModified = true;
        }

        static void Raise(EventHandler<SubjectEventArgs<IDocument>> handler, IDocument document)
        {
            if (handler != null)
                handler(instance, new SubjectEventArgs<IDocument>(document));
        }
    }

    // Documents are built in memory at once, so there is never a load running in the background.
    public static class BackgroundLoading
    {
        public static void WaitForCompleted()
        {
        }
    }

    public enum DocumentPropertyName
    {
        Category,
        ContentStatus,
        ContentType,
        Created,
        Creator,
        Description,
        Identifier,
        Keywords,
        Language,
        LastModifiedBy,
        LastPrinted,
        Modified,
        Revision,
        Subject,
        Title,
        Version
    }

    // The core properties of a document, kept by name.
    public class DocumentProperties
    {
        readonly Dictionary<DocumentPropertyName, object> values = new Dictionary<DocumentPropertyName, object>();

        public string Category { get { return Text(DocumentPropertyName.Category); } }
        public string ContentStatus { get { return Text(DocumentPropertyName.ContentStatus); } }
        public string ContentType { get { return Text(DocumentPropertyName.ContentType); } }
        public DateTime? Created { get { return Date(DocumentPropertyName.Created); } }
        public string Creator { get { return Text(DocumentPropertyName.Creator); } }
        public string Description { get { return Text(DocumentPropertyName.Description); } }
        public string Identifier { get { return Text(DocumentPropertyName.Identifier); } }
        public string Keywords { get { return Text(DocumentPropertyName.Keywords); } }
        public string Language { get { return Text(DocumentPropertyName.Language); } }
        public string LastModifiedBy { get { return Text(DocumentPropertyName.LastModifiedBy); } }
        public DateTime? LastPrinted { get { return Date(DocumentPropertyName.LastPrinted); } }
        public DateTime? Modified { get { return Date(DocumentPropertyName.Modified); } }
        public string Revision { get { return Text(DocumentPropertyName.Revision); } }
        public string Subject { get { return Text(DocumentPropertyName.Subject); } }
        public string Title { get { return Text(DocumentPropertyName.Title); } }
        public string Version { get { return Text(DocumentPropertyName.Version); } }

        internal void SetValue(DocumentPropertyName name, object value)
        {
            if (value == null)
                values.Remove(name);
            else
                values[name] = value;
        }

        string Text(DocumentPropertyName name)
        {
            object value;
            return values.TryGetValue(name, out value) ? (string)value : null;
        }

        DateTime? Date(DocumentPropertyName name)
        {
            object value;
            return values.TryGetValue(name, out value) ? (DateTime?)value : null;
        }
    }

    public class CustomDocumentProperties
    {
        readonly List<CustomDocumentProperty> properties = new List<CustomDocumentProperty>();

        public ICollection<CustomDocumentProperty> Properties
        {
            get { return properties; }
        }
    }

    public abstract class CustomDocumentProperty
    {
        readonly Guid id = Guid.NewGuid();
        readonly string name;

        protected CustomDocumentProperty(string name)
        {
            this.name = name;
        }

        public Guid Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        internal abstract void SetValue(object value);
    }

    public class CustomDocumentTextProperty : CustomDocumentProperty
    {
        public CustomDocumentTextProperty(string name)
            : base(name)
        {
        }

        public string Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = Convert.ToString(value);
        }
    }

    public class CustomDocumentBoolProperty : CustomDocumentProperty
    {
        public CustomDocumentBoolProperty(string name)
            : base(name)
        {
        }

        public bool Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = Convert.ToBoolean(value);
        }
    }

    public class CustomDocumentNumberProperty : CustomDocumentProperty
    {
        public CustomDocumentNumberProperty(string name)
            : base(name)
        {
        }

        public double Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = Convert.ToDouble(value);
        }
    }

    public class CustomDocumentDateProperty : CustomDocumentProperty
    {
        public CustomDocumentDateProperty(string name)
            : base(name)
        {
        }

        public DateTime Value { get; set; }

        internal override void SetValue(object value)
        {
            Value = Convert.ToDateTime(value);
        }
    }

    public interface IDocumentSettings
    {
        ICollection<IMaterial> Materials { get; }
        IMaterial DefaultMaterial { get; }
        void SetPropertyValue(DocumentPropertyName name, object value);
        void AddCustomProperty(CustomDocumentProperty property);
        void RemoveCustomProperty(CustomDocumentProperty property);
        void SetCustomPropertyValue(CustomDocumentProperty property, object value);
    }

    // The settings of a document: its materials and the way its properties are changed.
    public class DocumentSettings : Evaluation, IDocumentSettings
    {
        // The density (kg/m3) a new document gives its default material.
        const double DefaultDensity = 1000.0;
        readonly Document document;
        readonly IMaterial defaultMaterial;

        internal DocumentSettings(IEvalContext context, Document document)
            : base(context)
        {
            this.document = document;
            defaultMaterial = BodyMaterial.Create(this, "Default", DefaultDensity);
        }

        public static IDocumentSettings GetDocumentSettings(IEvalContext context)
        {
            return ((Document)context.Document).Settings;
        }

        public ICollection<IMaterial> Materials
        {
            get { return GetChildren<IMaterial>(); }
        }

        public IMaterial DefaultMaterial
        {
            get { return defaultMaterial; }
        }

        public void SetPropertyValue(DocumentPropertyName name, object value)
        {
            document.Properties.SetValue(name, value);
            Changed();
        }

        public void AddCustomProperty(CustomDocumentProperty property)
        {
            document.CustomProperties.Properties.Add(property);
            Changed();
        }

        public void RemoveCustomProperty(CustomDocumentProperty property)
        {
            document.CustomProperties.Properties.Remove(property);
            Changed();
        }

        public void SetCustomPropertyValue(CustomDocumentProperty property, object value)
        {
            property.SetValue(value);
            Changed();
        }
    }

    public interface IMaterial : IEvaluation
    {
        string Name { get; }
        double Density { get; set; }
    }

    public interface IHasMaterial
    {
        IMaterial OverrideMaterial { get; set; }
    }

    public class BodyMaterial : Evaluation, IMaterial
    {
        double density;

        BodyMaterial(IDocumentSettings settings, string name, double density)
            : base((IEvaluation)settings)
        {
            Name = name;
            this.density = density;
        }

        public static IMaterial Create(IDocumentSettings settings, string name, double density)
        {
            return new BodyMaterial(settings, name, density);
        }

        public new string Name
        {
            get { return base.Name; }
            private set { base.Name = value; }
        }

        public double Density
        {
            get { return density; }
            set
            {
                density = value;
                Changed();
            }
        }
    }
}
