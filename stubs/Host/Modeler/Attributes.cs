// Stand-in for the CAD application (host): named number and text attributes, kept as hidden children of the document object they are set on.
using System;

namespace OblaLio.Modeler
{
    public interface ICustomNumberAttribute : IEvaluation
    {
        string Name { get; }
        double Value { get; set; }
    }

    public interface ICustomTextAttribute : IEvaluation
    {
        string Name { get; }
        string Value { get; set; }
    }

    public class CustomNumberAttribute : Evaluation, ICustomNumberAttribute
    {
        private double value;

        private CustomNumberAttribute(IEvaluation parent, string name, double value)
            : base(parent, true)
        {
            Name = name;
            this.value = value;
        }

        public static ICustomNumberAttribute Create(IEvaluation parent, string name, double value)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            return new CustomNumberAttribute(parent, name, value);
        }

        string ICustomNumberAttribute.Name { get { return Name; } }

        public double Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Changed();
            }
        }
    }

    public class CustomTextAttribute : Evaluation, ICustomTextAttribute
    {
        private string value;

        private CustomTextAttribute(IEvaluation parent, string name, string value)
            : base(parent, true)
        {
            Name = name;
            this.value = value;
        }

        public static ICustomTextAttribute Create(IEvaluation parent, string name, string value)
        {
            if (parent == null)
                throw new ArgumentNullException("parent");
            return new CustomTextAttribute(parent, name, value);
        }

        string ICustomTextAttribute.Name { get { return Name; } }

        public string Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Changed();
            }
        }
    }
}
