// Stand-in for the CAD application (host): the one shared instance of a class, made on first use.
using System;

namespace OblaLio
{
    public static class Singleton<T>
        where T : class
    {
        private static readonly Lazy<T> instance =
            new Lazy<T>(() => (T)Activator.CreateInstance(typeof(T), true));

        public static T Instance
        {
            get { return instance.Value; }
        }
    }
}
