namespace OblaLio.Api.V261
{
    using System;
    using System.Linq;
    using OblaLio.Api.V4;

    /// <summary>Representation of a custom component property.</summary>
    public class CustomComponentProperty : RemoteObject, IDeletable
    {
        private readonly OblaLio.IComponent component;
        private readonly string name;

        private static CustomComponentPropertyStatic factory;
        private static CustomComponentPropertyStatic Static
        {
            get { return factory ?? (factory = SingleCall.Create<CustomComponentPropertyStatic>()); }
        }

        /// <summary>Create new CustomPropertyString.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>New created CustomComponentProperty object.</returns>
        public static CustomComponentProperty Create(Component component, string name, string value)
        {
            return Static.Create(component, name, value);
        }

        /// <summary>Create new CustomPropertyBool.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>New created CustomComponentProperty object.</returns>
        public static CustomComponentProperty Create(Component component, string name, bool value)
        {
            return Static.Create(component, name, value);
        }

        /// <summary>Create new CustomUserNumberAttribute.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>New created CustomComponentProperty object.</returns>
        public static CustomComponentProperty Create(Component component, string name, double value)
        {
            return Static.Create(component, name, value);
        }

        /// <summary>Create new CustomUserDateAttribute.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>New created CustomComponentProperty object.</returns>
        public static CustomComponentProperty Create(Component component, string name, DateTime value)
        {
            return Static.Create(component, name, value);
        }

        internal CustomComponentProperty(OblaLio.IComponent component, string name)
        {
            this.component = component;
            this.name = name;
        }

        private OblaLio.ICustomUserAttribute RawSubject
        {
            get { return component.GetChildren<OblaLio.ICustomUserAttribute>().FirstOrDefault(property => property.Name == name); }
        }

        internal OblaLio.ICustomUserAttribute Subject
        {
            get
            {
                OblaLio.ICustomUserAttribute child = RawSubject;
                if (child != null)
                    return child;
                throw Argument.ObjectIsNotDeletedViolation("this");
            }
        }

        internal OblaLio.IComponent Component
        {
            get { return component; }
        }

        /// <summary>Gets the name of CustomComponentProperty.</summary>
        public string Name
        {
            get { return Result(Access.Read, UseThread.Any, () => Subject.Name); }
        }

        /// <summary>Gets or sets the value of the property.</summary>
        public object Value
        {
            get { return GetPropertyValue(); }
            set
            {
                Argument.ObjectIsNotNull("value", value);
                OblaLio.ICustomUserAttribute attribute = Subject;
                var boolAttribute = attribute as OblaLio.ICustomUserBoolAttribute;
                var numberAttribute = attribute as OblaLio.ICustomUserNumberAttribute;
                var dateAttribute = attribute as OblaLio.ICustomUserDateAttribute;
                var textAttribute = attribute as OblaLio.ICustomUserTextAttribute;
                if (numberAttribute != null)
                    numberAttribute.Value = value is double ? (double)value : double.Parse(value.ToString());
                else
                if (boolAttribute != null)
                    boolAttribute.Value = value is bool ? (bool)value : bool.Parse(value.ToString());
                else
                if (dateAttribute != null)
                    dateAttribute.Value = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString());
                else
                if (textAttribute != null)
                    textAttribute.Value = value.ToString();
            }
        }

        private object GetPropertyValue()
        {
            OblaLio.ICustomUserAttribute attribute = Subject;
            var textAttribute = attribute as OblaLio.ICustomUserTextAttribute;
            if (textAttribute != null)
                return textAttribute.Value;
            var boolAttribute = attribute as OblaLio.ICustomUserBoolAttribute;
            if (boolAttribute != null)
                return boolAttribute.Value;
            var numberAttribute = attribute as OblaLio.ICustomUserNumberAttribute;
            if (numberAttribute != null)
                return numberAttribute.Value;
            var dateAttribute = attribute as OblaLio.ICustomUserDateAttribute;
            if (dateAttribute != null)
                return dateAttribute.Value;
            return null;
        }

        /// <summary>Delete the CustomComponentProperty.</summary>
        public void Delete()
        {
            Execute(Access.Write, UseThread.Any, () =>
                {
                    OblaLio.ICustomUserAttribute child = Subject;
                    if (child == null) return;
                    child.Delete();
                }
            );
        }

        /// <summary>Gets a value indicating whether or not the CustomComponentProperty is deleted.</summary>
        public bool IsDeleted
        {
            get { return Result(Access.Read, UseThread.Any, () => RawSubject == null); }
        }
    }
}
