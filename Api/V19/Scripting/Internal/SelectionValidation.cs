using System;
using System.Collections.Generic;
using OblaLio.Api.V19.Scripting.Selection;
using OblaLio.Api.V4;

namespace OblaLio.Api.V19.Scripting.Internal
{
    /// <summary>
    /// Checks a script command's selection against the rules its attributes state.
    /// </summary>
    internal static class SelectionValidation
    {
        /// <summary>
        /// The selected objects. An empty or missing selection gives an empty collection; a
        /// selection whose count breaks a rule for the parameter (every rule when
        /// <paramref name="parameterName"/> is null) throws that rule's message.
        /// </summary>
        public static ICollection<IEvaluation> SelectionValid(IList<SelectionValidationAttribute2> rules, ISelection selection, string parameterName)
        {
            Argument.ObjectIsNotNull("rules", rules);
            ICollection<IEvaluation> evaluations = selection == null ? null : selection.GetEvaluations();
            if (evaluations == null || evaluations.Count == 0)
                return new List<IEvaluation>();
            foreach (SelectionValidationAttribute2 rule in rules)
            {
                if (parameterName != null && rule.ParameterName != parameterName)
                    continue;
                if (!Holds(rule.Comparer, evaluations.Count, rule.Count))
                    throw new ArgumentException(rule.ErrorMessage, rule.ParameterName);
            }
            return evaluations;
        }

        private static bool Holds(ValidationComparer comparer, int actual, int expected)
        {
            switch (comparer)
            {
                case ValidationComparer.EQ: return actual == expected;
                default:                    throw new ArgumentOutOfRangeException(nameof(comparer), comparer, null);
            }
        }
    }
}
