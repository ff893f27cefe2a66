using System;
using OblaLio.Geometry;

namespace OblaLio.Api.V4.Geometry
{
	internal static class Solver
	{
		public delegate bool TryGetOutput(double input, out double output);
		/// <summary>
		/// Steps from the guess by inputStepSize until the output crosses the goal, then bisects
		/// between the last two inputs. The output is assumed to rise as the input rises. If the
		/// crossing is never found, the stepping loop does not end.
		/// </summary>
		public static bool FindSolution(double inputGuess, double inputStepSize, double outputGoal, Comparison<double> compareOutputs, TryGetOutput tryGetOutput, out double input)
		{
			var t = inputGuess;
			double samplet;
			// A failed evaluation returns false with input set to the input that failed.
			if (!tryGetOutput(t, out samplet)) {
				input = t;
				return false;
			}
			var compare = compareOutputs(samplet, outputGoal);
			double lessT;
			double moreT;
			switch (Math.Sign(compare)) {
				case 0:
					input = t;
					return true;
				case -1:
					// The output is below the goal, so step forward. The last input still below
					// the goal becomes the lower bound.
					do {
						lessT = t;
						//make a step in the positive direction
						t += inputStepSize;
						if (!tryGetOutput(t, out samplet)) {
							input = t;
							return false;
						}
						compare = compareOutputs(samplet, outputGoal);
						if (compare == 0) {
							input = t;
							return true;
						}
					} while (compare < 0);
					//once we find a sample that's out of range, use that as an upper bound
					moreT = t;
					break;
				case 1:
					// The output is above the goal, so step back. The last input still above the
					// goal becomes the upper bound.
					do {
						//we're over the target, so use this as a bound for backwards traversal
						moreT = t;
						//make a step in the negative direction
						t -= inputStepSize;
						if (!tryGetOutput(t, out samplet)) {
							input = t;
							return false;
						}
						compare = compareOutputs(samplet, outputGoal);
						if (compare == 0) {
							input = t;
							return true;
						}
					} while (compare > 0);
					//once we find a sample that's over the target, take it as a lower bound
					lessT = t;
					break;
				default:
					input = t;
					return true;
			}
			//now binary search the remainder of the range
			while (true) {
				t = (lessT + moreT) / 2;
				if (!tryGetOutput(t, out samplet)) {
					input = t;
					return false;
				}
				compare = compareOutputs(samplet, outputGoal);
				switch (Math.Sign(compare)) {
					case 0:
						input = t;
						return true;
					case -1:
						lessT = t;
						break;
					case 1:
						moreT = t;
						break;
					default:
						break;
				}
			}
		}
	}
}
