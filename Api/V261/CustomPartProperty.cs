/*
 * Exposes one named custom attribute of a part as a remote object whose value can be read, set or
 * deleted. The wrapper stores only the part and the attribute name. Every access looks the
 * attribute up again among the part's ICustomUserAttribute children, so once the attribute is gone
 * IsDeleted reports true and Subject throws. Creation goes through the static Create overloads.
 * They hand off to a lazily made CustomPartPropertyStatic, which validates the arguments, creates
 * an attribute of the matching kind under write access and returns a wrapper keyed by name.
 */
using System;
using System.Linq;
using System.Runtime.Remoting.Lifetime;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;
    public class CustomPartProperty : RemoteObject, IDeletable
    {

        /// <summary>
        /// Each overload picks the attribute kind from the value's type: text, bool, number or
        /// date.
        /// </summary>
        public static CustomPartProperty Create(Part part, string name, string value)
        {
            return Static.Create(part, name, value);
        }
        public static CustomPartProperty Create(Part part, string name, bool value)
        {
            return Static.Create(part, name, value);
        }
        public static CustomPartProperty Create(Part part, string name, double value)
        {
            return Static.Create(part, name, value);
        }
        public static CustomPartProperty Create(Part part, string name, DateTime value)
        {
            return Static.Create(part, name, value);
        }

        internal CustomPartProperty(OblaLio.IPart part, string name)
        {
            this.part = part;
            this.name = name;
        }

        /// <summary>
        /// Made on the first use of Static and reused by every later Create call.
        /// </summary>
        private static CustomPartPropertyStatic factory;
        private static CustomPartPropertyStatic Static
        {
            get
            {
                return factory ?? (factory = SingleCall.Create<CustomPartPropertyStatic>());
            }
        }
        private readonly OblaLio.IPart part;
        private readonly string name;

        /// <summary>
        /// Returns the first child attribute whose name matches exactly, or null; when several
        /// attributes share a name, only the first is ever reached through this wrapper.
        /// </summary>
        private ICustomUserAttribute RawSubject
        {
            get
            {
                return part.GetChildren<ICustomUserAttribute>().FirstOrDefault(property => property.Name == name);
            }
        }
        /// <summary>
        /// Throws the not-deleted violation instead of returning null, so every member that needs a
        /// live attribute fails with that error once the attribute is removed.
        /// </summary>
        internal ICustomUserAttribute Subject
        {
            get
            {
                ICustomUserAttribute subject = this.RawSubject;
                if (subject == null)
                {
                    throw Argument.ObjectIsNotDeletedViolation("this");
                }
                return subject;
            }
        }
        internal OblaLio.IPart Part
        {
            get
            {
                return part;
            }
        }
        public string Name
        {
            get
            {
          
                // Reads the name from the live attribute under read access; because Subject throws
                // for a removed attribute, so does this getter.
                var access = RemoteObject.Result(RemoteObject.Access.Read, UseThread.Any, () => this.Subject.Name);

                return access;
            }
        }

        public object Value
        {
            get
            {
                return this.GetPropertyValue();
            }
            // Branches on the attribute's kind, checking number first, then bool, date and text. A
            // value of the exact type is stored as is, and anything else goes through ToString and
            // Parse. For example, the int 5 becomes "5" and Double.Parse gives 5.0, while "yes"
            // for a bool attribute makes Boolean.Parse throw FormatException. An attribute of none
            // of the four kinds is left unchanged.
            set
            {
                Argument.ObjectIsNotNull("value", value);
                ICustomUserAttribute attribute = this.Subject;
                var boolProp = attribute as ICustomUserBoolAttribute;
                var numProp = attribute as ICustomUserNumberAttribute;
                var dateProp = attribute as ICustomUserDateAttribute;
                var textProp = attribute as ICustomUserTextAttribute;
                if (numProp != null)
                    numProp.Value = value is double ? (double)value : Double.Parse(value.ToString());
                else if (boolProp != null)
                    boolProp.Value = value is bool ? (bool)value : Boolean.Parse(value.ToString());
                else if (dateProp != null)
                    dateProp.Value = value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString());
                else if (textProp != null)
                    textProp.Value = value.ToString();
            }
        }

        /// <summary>
        /// Returns the boxed value for whichever of the four kinds the attribute is, or null for
        /// any other kind.
        /// </summary>
        private object GetPropertyValue()
        {
            ICustomUserAttribute attribute = this.Subject;
            ICustomUserTextAttribute userTextAttribute = attribute as ICustomUserTextAttribute;
            if (userTextAttribute != null)
            {
                return userTextAttribute.Value;
            }

            ICustomUserBoolAttribute userBoolAttribute = attribute as ICustomUserBoolAttribute;
            if (userBoolAttribute != null)
            {
                return userBoolAttribute.Value;
            }

            ICustomUserNumberAttribute userNumberAttribute = attribute as ICustomUserNumberAttribute;
            if (userNumberAttribute != null)
            {
                return userNumberAttribute.Value;
            }

            ICustomUserDateAttribute userDateAttribute = attribute as ICustomUserDateAttribute;
            if (userDateAttribute != null)
            {
                return userDateAttribute.Value;
            }

            return null;
        }
        /// <summary>
        /// Resolves the attribute through Subject inside write access, so deleting a property whose
        /// attribute is already gone throws rather than doing nothing.
        /// </summary>
        public void Delete()
        {
            RemoteObject.Execute(RemoteObject.Access.Write, UseThread.Any, () =>
            {
                ((ICustomUserAttribute)this.Subject)?.Delete();
            });
        }

        /// <summary>
        /// Unlike Subject this does not throw: it is true exactly when no child attribute carries
        /// the stored name.
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return RemoteObject.Result(RemoteObject.Access.Read, UseThread.Any, () => this.RawSubject == null);
            }
        }
    }

    /// <summary>
    /// Holds the four creation paths. Each one checks part and name before taking write access,
    /// then unwraps the part, adds the attribute and returns a wrapper for that name.
    /// </summary>
    internal class CustomPartPropertyStatic : RemoteStatic
    {
        public CustomPartProperty Create(Part part, string name, string value)
        {
            Argument.ObjectIsNotNull("part", part);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return RemoteObject.Result(RemoteObject.Access.Write, UseThread.Any, () =>
            {
                OblaLio.IPart subject = Part.Unwrap("part", part);
                CustomUserTextAttribute.Create(subject, name, value);
                return new CustomPartProperty(subject, name);
            });
        }

        public CustomPartProperty Create(Part part, string name, bool value)
        {
            Argument.ObjectIsNotNull("part", part);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return RemoteObject.Result(RemoteObject.Access.Write, UseThread.Any, () =>
            {
                OblaLio.IPart subject = Part.Unwrap("part", part);
                CustomUserBoolAttribute.Create(subject, name, value);
                return new CustomPartProperty(subject, name);
            });
        }

        public CustomPartProperty Create(Part part, string name, double value)
        {
            Argument.ObjectIsNotNull("part", part);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return RemoteObject.Result(RemoteObject.Access.Write, UseThread.Any, () =>
            {
                OblaLio.IPart subject = Part.Unwrap("part", part);
                CustomUserNumberAttribute.Create(subject, name, value);
                return new CustomPartProperty(subject, name);
            });
        }

        public CustomPartProperty Create(Part part, string name, DateTime value)
        {
            Argument.ObjectIsNotNull("part", part);
            Argument.StringIsNotEmpty("name", name);
            Argument.StringIsNotTrimmable("name", name);
            return RemoteObject.Result(RemoteObject.Access.Write, UseThread.Any, () =>
            {
                OblaLio.IPart subject = Part.Unwrap("part", part);
                CustomUserDateAttribute.Create(subject, name, value);
                return new CustomPartProperty(subject, name);
            });
        }
    }
}
