/*
 * Script commands that validate a selection against the calling method's own
 * SelectionValidationAttribute2 and hand the result to a command initializer for the active
 * window. Each command takes the first validated evaluation and casts it to the expected type: a
 * datum for activating or creating a sketch, a sketch curve container for activating a sketch. A
 * null first member or a failed cast returns a failed CommandResult. An empty validated collection
 * does not fail: the target stays null and is still passed on. Execute's outcome is wrapped in the
 * returned CommandResult.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using OblaLio.Api.V19.Scripting.Internal;
using OblaLio.Collections;
using OblaLio.Commands;
using OblaLio.Scripting;
using OblaLio.UserInterface;
using ISelection = OblaLio.Api.V19.Scripting.Selection.ISelection;
using CommandResult = OblaLio.Api.V19.Scripting.Commands.CommandResults.CommandResult;

namespace OblaLio.Api.V19.Scripting.Commands
{
	public class SketchPlane
	{
		/// <summary>
		/// Private constructor; all members are static.
		/// </summary>
		private SketchPlane()
		{
		}

		[SelectionValidationAttribute2("ActivateDatum", "selection", SelectionType.Datums, 1, ValidationComparer.EQ, "ScriptSelection", "Select a datum to activate", "The ActivateDatum command can only be performed on one datum plane")]
		public static CommandResult ActivateDatum(ISelection selection)
		{
			// GetCurrentMethod returns ActivateDatum itself, so the attribute above this method
			// sets the rule: exactly one datum.
			ICollection<IEvaluation> validSel = SelectionValidation.SelectionValid(MethodBase.GetCurrentMethod().GetCustomAttributes(typeof(SelectionValidationAttribute2)).Cast<SelectionValidationAttribute2>().ToList(), selection, null);
			IDatum datum = null;
			// With no validated items the datum stays null and is still passed to the initializer.
			if(validSel.Count > 0)
			{
				IEvaluation eval = CollectionHelper.GetFirstMember(validSel);
				if(eval == null) { return new CommandResult(false); }
				// An evaluation that is not a datum yields null here and fails the command.
				datum = eval as IDatum;
				if(datum == null) { return new CommandResult(false);}
			}

			//special case. Do not refresh section view.  Use pattern below for others
			if (((IHostWindow)InteractionWindow.ActiveWindow).SectionMode == SectionMode.Section && InteractionWindow.ActiveWindow.ActiveDatumForSketching == datum)
			{
				// Already sectioned on this datum, so success is returned without running the
				// command, leaving the section view unrefreshed.
				return new CommandResult(true);
			}

			//grab the commandinitializer, and attempt to execute.
			return new CommandResult(new ActivateDatumForSketchingCommandInitializer(InteractionWindow.ActiveWindow, datum).Execute());
		}

		[SelectionValidationAttribute2("CreateSketch", "selection", SelectionType.Datums, 1, ValidationComparer.EQ, "ScriptSelection", "Select a datum, under which sketch needs to be created", "The CreateSketch command can only be performed under a single datum plane")]
		public static CommandResult CreateSketch(ISelection selection)
		{
			// Reads CreateSketch's own attribute, which requires exactly one datum.
			ICollection<IEvaluation> validSel = SelectionValidation.SelectionValid(MethodBase.GetCurrentMethod().GetCustomAttributes(typeof(SelectionValidationAttribute2)).Cast<SelectionValidationAttribute2>().ToList(), selection, null);
			IDatum datum = null;
			if(validSel.Count > 0)
			{
				IEvaluation eval = CollectionHelper.GetFirstMember(validSel);
				if(eval == null) { return new CommandResult(false); }
				datum = eval as IDatum;
				if(datum == null) { return new CommandResult(false);}
			}

			//grab the commandinitializer, and attempt to execute.
			return new CommandResult(new DCMNewSuperSketchCommandInitializer(InteractionWindow.ActiveWindow, datum).Execute());
		}

		[SelectionValidationAttribute2("ActivateSketch", "selection", SelectionType.Sketch, 1, ValidationComparer.EQ, "ScriptSelection", "Select a sketch to activate", "The ActivateSketch command can only be performed on one sketch")]
		public static CommandResult ActivateSketch(ISelection selection)
		{
			// Reads ActivateSketch's own attribute, which requires exactly one sketch.
			ICollection<IEvaluation> validSel = SelectionValidation.SelectionValid(MethodBase.GetCurrentMethod().GetCustomAttributes(typeof(SelectionValidationAttribute2)).Cast<SelectionValidationAttribute2>().ToList(), selection, null);
			OblaLio.Sketch.IDCMSketchCurveContainer sketchContainer = null;
			if(validSel.Count > 0)
			{
				IEvaluation eval = CollectionHelper.GetFirstMember(validSel);
				if(eval == null) { return new CommandResult(false); }
				// Only a sketch curve container is accepted; any other evaluation fails the
				// command.
				sketchContainer = eval as OblaLio.Sketch.IDCMSketchCurveContainer;
				if(sketchContainer == null) { return new CommandResult(false);}
			}

			//grab the commandinitializer, and attempt to execute.
			return new CommandResult(new DCMActivateSuperSketchCommandInitializer(InteractionWindow.ActiveWindow, sketchContainer).Execute());
		}
	}
}
