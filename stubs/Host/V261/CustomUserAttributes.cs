// Stand-in for the CAD application: custom user properties a part or component holds as named children (text, yes/no, number or date).
using System;

namespace OblaLio
{
    public interface ICustomUserAttribute : IEvaluation
    {
        string Name { get; }
    }

    public interface ICustomUserTextAttribute : ICustomUserAttribute
    {
        string Value { get; set; }
    }

    public interface ICustomUserBoolAttribute : ICustomUserAttribute
    {
        bool Value { get; set; }
    }

    public interface ICustomUserNumberAttribute : ICustomUserAttribute
    {
        double Value { get; set; }
    }

    public interface ICustomUserDateAttribute : ICustomUserAttribute
    {
        DateTime Value { get; set; }
    }

    // A named value added as a child of its owner.
    public abstract class CustomUserAttribute<T> : Evaluation
    {
        T value;

        protected CustomUserAttribute(IEvaluation owner, string name, T value)
            : base(owner)
        {
            Name = name;
            this.value = value;
        }

        public new string Name
        {
            get { return base.Name; }
            private set { base.Name = value; }
        }

        public T Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Changed();
            }
        }
    }

    public class CustomUserTextAttribute : CustomUserAttribute<string>, ICustomUserTextAttribute
    {
        CustomUserTextAttribute(IEvaluation owner, string name, string value)
            : base(owner, name, value)
        {
        }

        public static CustomUserTextAttribute Create(IEvaluation owner, string name, string value)
        {
            return new CustomUserTextAttribute(owner, name, value);
        }
    }

    public class CustomUserBoolAttribute : CustomUserAttribute<bool>, ICustomUserBoolAttribute
    {
        CustomUserBoolAttribute(IEvaluation owner, string name, bool value)
            : base(owner, name, value)
        {
        }

        public static CustomUserBoolAttribute Create(IEvaluation owner, string name, bool value)
        {
            return new CustomUserBoolAttribute(owner, name, value);
        }
    }

    public class CustomUserNumberAttribute : CustomUserAttribute<double>, ICustomUserNumberAttribute
    {
        CustomUserNumberAttribute(IEvaluation owner, string name, double value)
            : base(owner, name, value)
        {
        }

        public static CustomUserNumberAttribute Create(IEvaluation owner, string name, double value)
        {
            return new CustomUserNumberAttribute(owner, name, value);
        }
    }

    public class CustomUserDateAttribute : CustomUserAttribute<DateTime>, ICustomUserDateAttribute
    {
        CustomUserDateAttribute(IEvaluation owner, string name, DateTime value)
            : base(owner, name, value)
        {
        }

        public static CustomUserDateAttribute Create(IEvaluation owner, string name, DateTime value)
        {
            return new CustomUserDateAttribute(owner, name, value);
        }
    }
}
