namespace OblaLio.Api.V261.Modeler
{
    using System.Collections.Generic;
    using OblaLio.Modeler;

    /// <summary>
    /// Keeps the modeler bodies that API calls create, so that those no design body has taken up
    /// are deleted when the write block ends.
    /// </summary>
    internal static class NewBodies
    {
        static readonly List<ISolidBody> bodies = new List<ISolidBody>();

        public static void Add(ISolidBody body)
        {
            lock (bodies)
                bodies.Add(body);
        }

        public static void DeleteUnusedBodies()
        {
            lock (bodies)
            {
                foreach (ISolidBody body in bodies)
                {
                    if (NominalBody.GetNominalBody(body) == null)
                        body.Dispose();
                }
                bodies.Clear();
            }
        }
    }
}
