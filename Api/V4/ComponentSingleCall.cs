using System;


namespace OblaLio.Api.V4
{
    /// <summary>
    /// Static entry points for creating components; argument checks run on the caller's thread
    /// before the write is marshalled.
    /// </summary>
    class ComponentSingleCall : RemoteObject
    {
        public Component Create(Part parent, Part template)
        {
            Argument.ObjectIsNotNull("parent", parent);
            Argument.ObjectIsNotNull("template", template);
            return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Any, delegate()
            {
                OblaLio.IPart parentPart = Part.Unwrap("parent", parent);
                OblaLio.IPart templatePart = Part.Unwrap("template", template);
                IEvalContext templateContext = templatePart.Context;
                // A template from another context is allowed only if it is the root part of its
                // own design; any other part of a foreign design is rejected.
                if (templateContext != parentPart.Context && templatePart != Design.GetDesign(templateContext).RootPart)
                {
                    throw new System.InvalidOperationException("An external component must use the main part as the template.");
                }
                return Component.Wrap(OblaLio.Component.Create(parentPart, templatePart));
            });
        }
        public Component CreateFromFile(Part parent, string path, bool strictImport)
        {
            Argument.PathIsValid("path", path);
            // The license check happens after path validation and before the write, so an
            // unlicensed import never touches the parent.
            License.CheckLicenseToImport(path);
            // File insertion runs on the main thread; a null parent is caught only by Unwrap
            // inside the delegate, not by an early check.
            return RemoteObject.Result(RemoteObject.Access.Write, RemoteObject.UseThread.Main, delegate()
            {
                return Component.Wrap(ApplicationManager.Application.InsertComponent(Part.Unwrap("parent", parent), path, strictImport));
            });
        }
    }
}
