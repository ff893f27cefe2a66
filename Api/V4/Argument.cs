/*
 * Static argument checks used by the API before it reaches the model. Most checks return quietly
 * when their condition holds and otherwise throw an exception built by a private companion method;
 * CollectionIsNotEmpty and ValueIsPositive build theirs inline. The Each variants run the single
 * check over every element in order and stop at the first failure. Length and angle checks defer
 * to the geometry accuracy rules, while the count, value and scale checks compare numbers
 * directly.
 */
namespace OblaLio.Api.V4 {
    using System.Collections.Generic;
    using OblaLio.Api.V4.Geometry;
    using PathUtil = System.IO.Path;

    /// <summary>
    /// Argument checks shared by the API; each throws ArgumentException or ArgumentNullException
    /// carrying the caller's argument name.
    /// </summary>
    static class Argument {
        /// <summary>
        /// DebuggerStepThrough makes the debugger step over this method, so stepping lands in the
        /// caller rather than inside the check.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static void ObjectIsNotNull(string argName, object arg) {
            // Boxed value types are never null, so only reference arguments and empty nullables
            // can fail here.
            if (arg != null)
                return;
            throw ObjectIsNotNullViolation(argName);
        }

        /// <summary>
        /// The exception is returned rather than thrown, so the check method's own throw statement
        /// raises it.
        /// </summary>
        static System.Exception ObjectIsNotNullViolation(string argName) {
            return new System.ArgumentNullException(argName);
        }

        /// <summary>
        /// A null collection raises ArgumentNullException before Count is read; an empty one raises
        /// ArgumentException, so callers can tell the two cases apart.
        /// </summary>
        public static void CollectionIsNotEmpty<T>(string argName, System.Collections.Generic.ICollection<T> arg) {
            ObjectIsNotNull(argName, arg);
            if (arg.Count > 0)
                return;
            throw new System.ArgumentException("The collection is empty.", argName);
        }

        /// <summary>
        /// A null collection makes the foreach throw NullReferenceException rather than an argument
        /// exception.
        /// </summary>
        public static void EachObjectIsNotNull(string argName,
                                          ICollection<object> collection) {
            // Each element is checked with the collection's argument name, so the exception does
            // not say which element failed.
            foreach (object item in collection)
                ObjectIsNotNull(argName, item);
        }

        /// <summary>
        /// Public and only builds the exception, so callers that test deletion themselves can throw
        /// it under their own argument name.
        /// </summary>
        public static System.Exception ObjectIsNotDeletedViolation(string argName) {
            return new System.ArgumentException("The object is deleted.", argName);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void StringIsNotEmpty(string argName, string arg) {
            // Both null and "" fail, but whitespace-only text such as " " passes;
            // StringIsNotTrimmable rejects that case.
            if (!string.IsNullOrEmpty(arg))
                return;
            throw StringIsNotEmptyViolation(argName);
        }

        static System.Exception StringIsNotEmptyViolation(string argName) {
            return new System.ArgumentException("The string is empty or null.", argName);
        }

        public static void EachStringIsNotEmpty(
            string argName,
            ICollection<string> collection) {
            foreach (string item in collection)
                StringIsNotEmpty(argName, item);
        }

        /// <summary>
        /// Example: " a" has length 2 and trims to "a" of length 1, so it throws; "  " trims to ""
        /// and also throws.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static void StringIsNotTrimmable(string argName, string arg) {
            // Throws NullReferenceException on null; call StringIsNotEmpty first when null is
            // possible.
            if (arg.Trim().Length == arg.Length)
                return;
            throw StringIsNotTrimmableViolation(argName);
        }

        static System.Exception StringIsNotTrimmableViolation(string argName) {
            return new System.ArgumentException("The string has whitespace at the start or end.", argName);
        }

        public static void EachStringIsNotTrimmable(
                string argName,
                ICollection<string> collection) {
            foreach (string item in collection)
                StringIsNotTrimmable(argName, item);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void PathIsValid(string argName, string path) {
            // Null or empty paths fail here before the character check.
            StringIsNotEmpty(argName, path);
            // IndexOfAny returns -1 when no character of the platform's invalid-path set, such as
            // the null character, appears, so any non-negative index fails.
            if (path.IndexOfAny(PathUtil.GetInvalidPathChars()) < 0)
                return;
            throw PathIsValidViolation(argName);
        }

        static System.Exception PathIsValidViolation(string argName) {
            return new System.ArgumentException("The path contains invalid characters.", argName);
        }

        public static void EachPathIsValid(
            string argName,
            ICollection<string> collection) {
            foreach (string item in collection)
                PathIsValid(argName, item);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void DirectionIsNotZero(string argName, Direction dir) {
            // The test is whatever Direction.IsZero reports; no tolerance is applied here.
            if (!dir.IsZero)
                return;
            throw DirectionIsNotZeroViolation(argName);
        }

        static System.Exception DirectionIsNotZeroViolation(string argName) {
            return new System.ArgumentException("The direction is zero.", argName);
        }

        public static void EachDirectionIsNotZero(
                        string argName,
                        ICollection<Direction> collection) {
            foreach (Direction item in collection)
                DirectionIsNotZero(argName, item);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void DirectionsArePerpendicular(string argNameA, Direction dirA,
                                        string argNameB, Direction dirB) {
            // Both directions are passed to the geometry test as they are; zero directions are not
            // rejected here.
            if (dirA.IsPerpendicularTo(dirB))
                return;
            // Both argument names are joined into the exception's parameter name, so for "a" and
            // "b" it reads "a and b".
            throw DirectionsArePerpendicularViolation(argNameA, argNameB);
        }

        static System.Exception DirectionsArePerpendicularViolation(string argNameA, string argNameB) {
            return new System.ArgumentException("The directions are not perpendicular.",
                string.Format("{0} and {1}", argNameA, argNameB));
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void CountIsPositive(string argName, int count) {
            // Zero is rejected along with negative counts.
            if (0 < count)
                return;
            throw CountIsPositiveViolation(argName);
        }

        static System.Exception CountIsPositiveViolation(string argName) {
            return new System.ArgumentException("The count is not positive.", argName);
        }

        /// <summary>
        /// Same test as CountIsPositive but with its own message, and without DebuggerStepThrough,
        /// so the debugger can step into it.
        /// </summary>
        public static void ValueIsPositive(string argName, int value) {
            if (0 < value)
                return;
            throw new System.ArgumentException("The value is not positive.", argName);
        }

        /// <summary>
        /// Elements are doubles and are compared directly with zero, not through the accuracy
        /// rules, so 0.5 passes. NaN fails, because 0 &lt; NaN is false and the negation is true.
        /// </summary>
        public static void EachCountIsPositive(
            string argName,
            ICollection<double> collection) {
            // The exception comes from CountIsPositiveViolation, so the message matches the
            // single-count check.
            foreach (double count in collection)
                if (!(0 < count))
                    throw CountIsPositiveViolation(argName);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void LengthIsPositive(string argName, double length) {
            // Positivity is decided by the geometry accuracy rules, so values at or below the
            // tolerance fail.
            if (OblaLio.Geometry.Accuracy.LengthIsPositive(length))
                return;
            throw LengthIsPositiveViolation(argName);
        }

        static System.Exception LengthIsPositiveViolation(string argName) {
            return new System.ArgumentException("The length is not positive.", argName);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void LengthIsNotNegative(string argName, double length) {
            // Zero and lengths within the tolerance below it pass.
            if (!OblaLio.Geometry.Accuracy.LengthIsNegative(length))
                return;
            throw LengthIsNotNegativeViolation(argName);
        }

        static System.Exception LengthIsNotNegativeViolation(string argName) {
            return new System.ArgumentException("The length is negative.", argName);
        }

        /// <summary>
        /// The tolerance from LengthIsPositive applies to each element.
        /// </summary>
        public static void EachLengthIsPositive(
            string argName,
            ICollection<double> collection) {
            foreach (double length in collection)
                LengthIsPositive(argName, length);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static void AngleIsPositive(string argName, double angle) {
            // As with lengths, positivity is decided by the geometry accuracy rules rather than by
            // a plain comparison with zero.
            if (OblaLio.Geometry.Accuracy.AngleIsPositive(angle))
                return;
            throw AngleIsPositiveViolation(argName);
        }

        static System.Exception AngleIsPositiveViolation(string argName) {
            return new System.ArgumentException("The angle is not positive.", argName);
        }

        public static void EachAngleIsPositive(
            string argName,
            ICollection<double> collection) {
            foreach (double angle in collection)
                AngleIsPositive(argName, angle);
        }
        [System.Diagnostics.DebuggerStepThrough]
        public static void MatrixHasNoScale(string argName,
                                            Matrix trans) {
            // Only an exact scale of 1 passes; there is no tolerance.
            if (trans.Scale == 1)
                return;
            throw MatrixHasNoScaleViolation(argName);
        }
        static System.Exception MatrixHasNoScaleViolation(string argName) {
            return new System.ArgumentException("The matrix has a scale component.",
                                                argName);
        }
        /// <summary>
        /// The check stops at the first matrix whose Scale is not exactly 1.
        /// </summary>
        public static void EachMatrixHasNoScale(
                            string argName,
                            ICollection<Matrix> collection) {
            foreach (Matrix item in collection)
                MatrixHasNoScale(argName, item);
        }
    }
}
