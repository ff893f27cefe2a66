using System;


namespace OblaLio.Api.V4
{
    /// <summary>
    /// Creates the typed property object first, then adds it in a single write that checks for a
    /// duplicate name.
    /// </summary>
    class CustomPropertySingleCall : RemoteObject
    {
        public CustomProperty Create(Document doc, string name, string value)
        {
            Argument.ObjectIsNotNull("doc", doc);
            // An empty name is rejected, and so is a name with leading or trailing whitespace, so
            // names are stored exactly as given.
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            CustomDocumentTextProperty customProp = new CustomDocumentTextProperty(name);
            // A null string value is not checked here; only Value's setter forbids null.
            customProp.Value = value;      
            return AddProperty(doc, customProp);
        }
        public CustomProperty Create(Document doc, string name, bool value)
        {
            Argument.ObjectIsNotNull("doc", doc);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            CustomDocumentBoolProperty customProp = new CustomDocumentBoolProperty(name);
            customProp.Value = value;
            return AddProperty(doc, customProp);
        }
        public CustomProperty Create(Document doc, string name, double value)
        {
            Argument.ObjectIsNotNull("doc", doc);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            CustomDocumentNumberProperty customProp = new CustomDocumentNumberProperty(name);
            customProp.Value = value;
            return AddProperty(doc, customProp);
        }
        public CustomProperty Create(Document doc, string name, DateTime value)
        {
            Argument.ObjectIsNotNull("doc", doc);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            CustomDocumentDateProperty customProp = new CustomDocumentDateProperty(name);
            customProp.Value = value;
            return AddProperty(doc, customProp);
        }

        private static CustomProperty AddProperty(Document doc, CustomDocumentProperty property)
        {
            return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
            {
                IDocument documentApi = Document.Unwrap("doc", doc);
                // The duplicate check and the add run in the same write delegate, so no other
                // write can add the same name between them; the comparison is ordinal and
                // case-sensitive.
                foreach (CustomDocumentProperty prop in documentApi.CustomProperties.Properties)
                {
                    if (prop.Name == property.Name)
                    {
                        throw new ArgumentException("A custom property already exists with the specified name.", "name");
                    }
                }
                CustomProperty.GetDocumentSettings(documentApi).AddCustomProperty(property);
                // The handle keeps the Id assigned to the new property, not the name.
                return new CustomProperty(documentApi, property.Id);
            });
        }
    }
}
