/*
 * Lets a TryGet method end its failure path in one statement: overloads for one to four out
 * parameters assign every value, so a caller can write return Failed(out a, out b).
 */
namespace OblaLio.Api.V4
{
    /// <summary>
    /// Ends a failed TryGet: sets each out value to its default and returns false.
    /// </summary>
    internal static class TryGetHelper
    {
        public static bool Failed<T>(out T value)
        {
            // C# requires each out parameter to be set before returning; default gives null for
            // reference types and zero for numbers, so an int out value becomes 0.
            value = default(T);
            return false;
        }

        public static bool Failed<T1, T2>(out T1 value1, out T2 value2)
        {
            value1 = default(T1);
            value2 = default(T2);
            return false;
        }

        public static bool Failed<T1, T2, T3>(out T1 value1, out T2 value2, out T3 value3)
        {
            value1 = default(T1);
            value2 = default(T2);
            value3 = default(T3);
            return false;
        }

        public static bool Failed<T1, T2, T3, T4>(out T1 value1, out T2 value2, out T3 value3, out T4 value4)
        {
            value1 = default(T1);
            value2 = default(T2);
            value3 = default(T3);
            value4 = default(T4);
            return false;
        }
    }
}
