namespace OblaLio.Api.V261
{
    using System;
    using OblaLio.Api.V4;

    /// <summary>Factory class to create CustomComponent properties.</summary>
    internal class CustomComponentPropertyStatic : RemoteStatic
    {
        /// <summary>Creates new CustomComponentProperty.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>The new created CustomComponentProperty object.</returns>
        public CustomComponentProperty Create(Component component, string name, string value)
        {
            Argument.ObjectIsNotNull("component", component);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return Result(Access.Write, UseThread.Any, () =>
            {
                OblaLio.IComponent comp = Component.Unwrap("component", component);
                OblaLio.CustomUserTextAttribute.Create(comp, name, value);
                return  new CustomComponentProperty(comp, name);
            });
        }

        /// <summary>Creates new CustomComponentProperty.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>The new created CustomComponentProperty object.</returns>
        public CustomComponentProperty Create(Component component, string name, bool value)
        {
            Argument.ObjectIsNotNull("component", component);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return Result(Access.Write, UseThread.Any, () =>
            {
                OblaLio.IComponent comp = Component.Unwrap("component", component);
                OblaLio.CustomUserBoolAttribute.Create(comp, name, value);
                return  new CustomComponentProperty(comp, name);
            });
        }

        /// <summary>Creates new CustomUserNumberAttribute.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>The new created CustomComponentProperty object.</returns>
        public CustomComponentProperty Create(Component component, string name, double value)
        {
            Argument.ObjectIsNotNull("component", component);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return Result(Access.Write, UseThread.Any, () =>
            {
                OblaLio.IComponent comp = Component.Unwrap("component", component);
                OblaLio.CustomUserNumberAttribute.Create(comp, name, value);
                return  new CustomComponentProperty(comp, name);
            });
        }

        /// <summary>Creates new CustomUserDateAttribute.</summary>
        /// <exception cref="Exception">Thrown if null value passed as component. Also throws if name's length is zero or if name is not trimmed.</exception>
        /// <returns>The new created CustomComponentProperty object.</returns>
        public CustomComponentProperty Create(Component component, string name, DateTime value)
        {
            Argument.ObjectIsNotNull("component", component);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return Result(Access.Write, UseThread.Any, () =>
            {
                OblaLio.IComponent comp = Component.Unwrap("component", component);
                OblaLio.CustomUserDateAttribute.Create(comp, name, value);
                return  new CustomComponentProperty(comp, name);
            });
        }
    }
}
