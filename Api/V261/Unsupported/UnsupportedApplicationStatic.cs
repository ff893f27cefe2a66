/*
 * Exposes application-level state and actions by passing each call through to internal singletons
 * such as the undo manager, user settings, the UI command manager, the application manager and the
 * current session. Most members read or write one internal value or forward one call, and keep no
 * state of their own. The one shared state is a lazily created static forwarder. It listens to the
 * current session's CommandCompleted event and republishes each successful command as
 * ExtendedSessionChangedEventArgs to handlers added through Add_SessionChanged. Script parameter
 * updates check every key first, then set pending values, then run the affected script groups on
 * the main thread.
 */
using System;
using System.Collections.Generic;
using OblaLio.AddInLibrary;
using OblaLio.ApiHelpers;
using OblaLio.Api.V261.Modeler;
using OblaLio.Collections;
using OblaLio.UserInterface;
using OblaLio.Translator;
using OblaLio.UICommands;
using System.Linq;
using WriteBlockStatic = OblaLio.Api.V261.Unsupported.Internal.MelmedexWriteBlockStatic;

namespace OblaLio.Api.V261.Unsupported
{
	using OblaLio.Api.V4;
	using OblaLio.Api.V15;
	internal class UnsupportedApplicationStatic : RemoteStatic
	{
		public ModelerType Modeler
		{
			get
			{
				// Always returns the enum's only member, whatever the runtime environment.
				return ModelerType.Parasolid;
			}
		}
		
		public HostApplication HostApplication
		{
			get
			{
				// The first two environments share the first HostApplication member, and Harness
				// maps to the second. Any other environment falls through to the return below,
				// which gives the first member.
				switch (RuntimeHelper.Current)
				{		
					case RuntimeEnvironment.OblaLio:
					case RuntimeEnvironment.Sync:
						return OblaLio.Api.V261.Unsupported.HostApplication.OblaLio;
					case RuntimeEnvironment.Harness:
						return OblaLio.Api.V261.Unsupported.HostApplication.Discovery;
					default:
						break;
				}
				
				return OblaLio.Api.V261.Unsupported.HostApplication.OblaLio;
			}
		}
		
		public bool IsRolling
		{
			get
			{
				return UndoManagerBase.Instance.IsRolling;
			}
		}

		public bool SettingsReset
		{
			get
			{
				return UserSettings.Default.SettingsReset;
			}
		}
		
		public bool ShowDebugMenu
		{
			get
			{
				return OblaLio.UserInterface.Session.ShowDebugOptions;
			}
		}
		
		/// <summary>
		/// This is used to turn off various timers, threads and calls to the OS on Idle unless they are explicitly necessary. Used
		/// when profiling or when automating complex renders
		/// </summary>
		public bool DebugSuspendIdleProcessing
		{
			get
			{
				return UICommandManager.Instance.DebugSuspendIdleProcessing;
			}
			set
			{
				UICommandManager.Instance.DebugSuspendIdleProcessing = value;
			}
		}
		
		/// <summary>
		/// Get all status items currently in the model.
		/// </summary>
		public System.Collections.Generic.ICollection<StatusItem> StatusItems
		{
			get
			{
				List<StatusItem> statusItems = new List<StatusItem>();

				var sItems = ApplicationManager.Application.StatusInformation;
				// When there is no status information, an empty list is returned, not null.
				if(!sItems.Any())
				{
					return statusItems;
				}
				
				foreach(var justAdded in sItems)
				{
					// Each internal entry becomes a new StatusItem with its type converted to the
					// external enum. The caller gets a fresh list, so changing it has no effect on
					// the application.
					statusItems.Add(new StatusItem(justAdded.Message, StatusMessageTypeHelper.GetExternalType(justAdded.Type)));
				}
				
				return statusItems;
			}
		}
		
		/// <summary>
		/// Clears all current status from the active document.
		/// </summary>
		public void ClearStatus()
		{
			ApplicationManager.Application.ClearStatus();
		}

		/// <summary>
		/// Creates a new part file in the current root window.
		/// </summary>
		public void CreateNewDocument()
		{
			// Calls from another AppDomain, or made while a write block is open, throw
			// InvalidOperationException before any command runs.
			if (!Api.IsMainDomain)
			{
				throw new InvalidOperationException("Method should be called from same AppDomain");
			}
			
			if (WriteBlockStatic.BlockIsActive)
			{
				throw new InvalidOperationException("Method should be called outside a WriteBlock");
			}

			// The "New" UI command runs inside the session's ExecuteCommand wrapper rather than
			// being called directly.
			OblaLio.UserInterface.Session.Current.ExecuteCommand("New",  () => UICommandManager.Instance.ExecuteUICommand("New"));
		}
		
		
		public bool IsScriptGroupParameter(IGroup group)
		{
			// Only the concrete Group wrapper can be unwrapped, so null or any other IGroup
			// implementation gives false.
			Group unwrappedGroup = group as Group;
			if (unwrappedGroup == null) return false;

			return Group.Unwrap("group", unwrappedGroup) is INamedScriptParameter;
		}

		public bool UpdateScriptParameters(IDictionary<IGroup, double> newValues)
		{
			Dictionary<INamedScriptParameter, double> validatedValues = new Dictionary<INamedScriptParameter, double>();
			// In this pass, any key that is not a Group wrapping an INamedScriptParameter returns
			// false before any pending value is set, so no partial update happens. If two keys
			// unwrap to the same parameter, the later value wins.
			foreach (KeyValuePair<IGroup, double> value in newValues)
			{
				Group unwrappedGroup = value.Key as Group;
				if (unwrappedGroup == null) return false;

				INamedScriptParameter parameter = Group.Unwrap("group", unwrappedGroup) as INamedScriptParameter;
				if (parameter == null) return false;
				validatedValues[parameter] = value.Value;
			}

			// Each SetPendingValue call returns affected groups, and their names are gathered in a
			// set so each script group runs once. A null group adds an empty name.
			HashSet<string> groups = new HashSet<string>();
			foreach (KeyValuePair<INamedScriptParameter, double> value in validatedValues)
				groups.AddRange(value.Key.SetPendingValue(value.Value).Select(g => g?.Name ?? string.Empty));

			// Only script groups whose names are in the set are run, and the result of that run is
			// the method's result.
			IEnumerable<IScriptGroup> scriptGroups = OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptGroupManager.GetScriptGroups().Where(g => groups.Contains(g.Name));
			return ((IPublishedScriptManager)OblaLio.UserInterface.Session.Current.ScriptingContext.ScriptGroupManager).RunPublishedScriptsMainThread(scriptGroups);
		}
		
		public bool SoundEnabled
		{
			get
			{
			    return Sounds.SoundEnabled;
			}
			set
			{
				Sounds.SoundEnabled = value;
			}
		}
		
		internal void SetTranslatorOptions(FileType fileType, ImportType importType)
		{
			// Both public enum values are converted to their internal forms before being stored as
			// the import type for that file type.
			var scft = FileTypeHelper.ToInternal(fileType);
			var scit = ImportTypeHelper.ToInternal(importType);
			
			TranslatorOptions.Instance.SetImportTypeForFileType(scft, scit);
		}

		internal void OverrideOpenFileFilter(string filterString, int defaultFilterIndex)
		{
			// The filter string and its default index are set together, so the index refers to
			// this filter list.
			ApplicationManager.Application.OverrideOpenFilterString = filterString;
			ApplicationManager.Application.OverrideOpenFilterIndex = defaultFilterIndex;
		}
		/// <summary>
		/// Terminates the currently executing Command.
		/// </summary>
		public void TerminateCommand()
		{
			// The modeler is told to abort before the session is interrupted.
			OblaLio.Modeler.DefaultModeler.Modeler.SignalAbort();
			OblaLio.UserInterface.Session.Current.Interrupt();
		}
		
		public bool SetSelectionToolOn3D
		{
			get
			{
				// The getter and setter read and write NotSetPullToolOn3DMode directly, with no
				// inversion.
				return UserSettings.Default.NotSetPullToolOn3DMode;
			}
			set
			{
				UserSettings.Default.NotSetPullToolOn3DMode = value;
			}
		}
		
		/// <summary>
		/// Sets the option to Heal bodies on import.
		/// </summary>
		public void SetHealBodiesOption(bool value)
		{
			// A value of true maps to healing level 1, and false maps to 0.
			int level = 0;
			if (value) level = 1;
			UserSettings.Default.FileSettings.ImportProcessing.BodyHealingLevel = level;
		}
		
		
		public void Add_SessionChanged(EventHandlerShim<ExtendedSessionChangedEventArgs> handler)
		{
			SessionChanged.AddShim(handler);
		}
		
		public void Remove_SessionChanged(EventHandlerShim<ExtendedSessionChangedEventArgs> handler)
		{
			SessionChanged.RemoveShim(handler);
		}
		
		/// <summary>
		/// Raised after each command completes extending <see cref="SessionChanged"/> with the command name.
		/// </summary>
		private static SessionChangedForwarder sessionChangedForwarder;
		private static SessionChangedForwarder SessionChanged
		{
			get
			{
				// Created on first access and then reused by every later add and remove.
				return sessionChangedForwarder ?? (sessionChangedForwarder = new SessionChangedForwarder());
			}
		}
		
		/// <summary>
		/// AddHandler and RemoveHandler attach to and detach from the session that is current at
		/// the time of each call.
		/// </summary>
		private class SessionChangedForwarder : EventForwarder<object, EventHandlerArgs<ExtendedSessionChangedEventArgs>>
		{
			protected override void AddHandler()
			{
				OblaLio.UserInterface.Session.Current.CommandCompleted += HandleEvent;
			}
			
			protected override void RemoveHandler()
			{
				OblaLio.UserInterface.Session.Current.CommandCompleted -= HandleEvent;
			}

			private void HandleEvent(object sender, CommandCommittedEventArgs args)
			{
				// Failed commands are dropped. Successful ones are forwarded with
				// typeof(Application) as the sender, and their name, type name and undo flag are
				// copied into the new args.
				if(args.Succeeded)
				{
					ForwardEvent(new EventHandlerArgs<ExtendedSessionChangedEventArgs>(typeof(Application), 
						new ExtendedSessionChangedEventArgs { Name = args.Name, CommandTypeName = args.CommandTypeName, UndoStepAdded = args.UndoStepAdded }));
				}
			}
		}
	}

	/// <summary>
	/// The solid modeler of the application.
	/// </summary>
	public enum ModelerType
	{
		Parasolid
	}

	/// <summary>
	/// The application that hosts the API.
	/// </summary>
	public enum HostApplication
	{
		OblaLio,
		Discovery
	}
}
