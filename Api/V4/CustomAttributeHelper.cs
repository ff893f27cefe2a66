namespace OblaLio.Api.V4
{
    using OblaLio.Modeler;

    /// <summary>
    /// Finds a custom attribute of one kind by name among a document object's children.
    /// </summary>
    internal static class CustomAttributeHelper
    {
        /// <summary>
        /// The first child attribute of type T with the name, or null when there is none.
        /// </summary>
        public static T GetCustomAttribute<T>(IEvaluation subject, string name) where T : class
        {
            foreach (T attr in subject.GetChildren<T>())
            {
                if (GetName(attr) == name)
                    return attr;
            }
            return null;
        }

        private static string GetName(object attr)
        {
            ICustomNumberAttribute numberAttr = attr as ICustomNumberAttribute;
            if (numberAttr != null)
                return numberAttr.Name;
            ICustomTextAttribute textAttr = attr as ICustomTextAttribute;
            return textAttr != null ? textAttr.Name : null;
        }
    }
}
