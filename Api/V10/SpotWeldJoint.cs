namespace OblaLio.Api.V10
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Represents the master of a spot-weld joint. A joint lies on a layer.
    /// </summary>
    public class SpotWeldJoint : DocObject, IHasLayer, IWrapper_IHasLayer
    {
        internal SpotWeldJoint(OblaLio.Modeler.ISpotWeld subject)
            : base(subject)
        {
        }

        private OblaLio.Modeler.ISpotWeld Subject
        {
            get { return (OblaLio.Modeler.ISpotWeld)DocObject.Unwrap("this", this); }
        }

        OblaLio.IHasLayer IWrapper_IHasLayer.Subject
        {
            get { return Subject; }
        }

        /// <summary>
        /// Gets or sets the layer of the joint.
        /// </summary>
        public Layer Layer
        {
            get { return RemoteObject.Result(RemoteObject.Access.Read, RemoteObject.UseThread.Any, () => LayerHelper.GetLayer(this)); }
            set { RemoteObject.Execute(RemoteObject.Access.Write, RemoteObject.UseThread.Any, () => LayerHelper.SetLayer(this, value)); }
        }

        [Extension(typeof(OblaLio.Modeler.ISpotWeld))]
        internal class Creator : WrapperCreator<IEvaluation, IDocObject>
        {
            public override IDocObject CreateWrapper(IEvaluation subject)
            {
                return new SpotWeldJoint((OblaLio.Modeler.ISpotWeld)subject);
            }
        }
    }
}
