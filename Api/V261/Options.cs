/*
 * Defines how option objects are captured from and applied to user settings, and supplies a
 * reflection helper that resets option properties to their declared defaults. OptionsStatic hooks
 * the settings' change event on the first handler added. It then keeps a list of handler shims for
 * each setting name and forwards each change notice to the list for that name. ApplicationStatic
 * makes import options and posts status reports, whose task runs the add-in's shim, on the main
 * thread with write access. Both statics are single instances made through SingleCall on first
 * use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace OblaLio.Api.V261
{
    using OblaLio.Api.V4;

    /// <summary>
    /// Options that are read from and written to the user's settings.
    /// </summary>
    internal interface IOptions
    {
        /// <summary>
        /// Makes options holding the current values of the settings.
        /// </summary>
        IOptions Capture(UserSettings settings);

        /// <summary>
        /// Writes the options to the settings.
        /// </summary>
        void Apply(UserSettings settings);
    }

    internal static class OptionsHelper
    {
        /// <summary>
        /// Sets each property that declares a <see cref="DefaultValueAttribute"/> to that value;
        /// a type as the default value stands for a new instance of it.
        /// </summary>
        public static void SetDefaults(object options)
        {
            foreach (PropertyInfo property in options.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute));
                // Properties without the attribute, and read-only properties even if they declare
                // one, are left as they are.
                if (attribute == null || !property.CanWrite)
                    continue;
                property.SetValue(options, GetValue(attribute.Value, property.PropertyType), null);
            }
        }

        /// <summary>
        /// Turns a declared default into a value for the property type. The checks run in order: a
        /// Type gives a new instance of it, null stays null, a value already of the target type is
        /// used as is, enums come from their number, and anything else goes through Convert.
        /// </summary>
        static object GetValue(object value, Type type)
        {
            var valueType = value as Type;
            if (valueType != null)
                return Activator.CreateInstance(valueType);
            if (value == null)
                return null;
            // Convert.ChangeType cannot target Nullable<T>, so for a double? property the target
            // becomes double. [DefaultValue(3)] on it yields 3.0.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target.IsEnum)
                return Enum.ToObject(target, value);
            // The invariant culture makes [DefaultValue("1.5")] give 1.5 whatever the current
            // culture's decimal separator is.
            return Convert.ChangeType(value, target, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Forwards the application's notices of changed settings to the handlers of the options'
    /// static events.
    /// </summary>
    internal class OptionsStatic : RemoteStatic
    {
        static OptionsStatic instance;

        public static OptionsStatic Instance
        {
            get { return instance ?? (instance = SingleCall.Create<OptionsStatic>()); }
        }

        /// <summary>
        /// Keyed by a single setting name, so a handler added for "A|B" sits in both the "A" list
        /// and the "B" list.
        /// </summary>
        readonly Dictionary<string, List<EventHandlerShim<EventArgs>>> handlers = new Dictionary<string, List<EventHandlerShim<EventArgs>>>();
        /// <summary>
        /// Set under the handlers lock, so the settings event is hooked once only.
        /// </summary>
        bool subscribed;

        /// <summary>
        /// Adds a handler for the setting of that name; several settings are joined by '|'.
        /// </summary>
        public void Add_SettingChanged(string name, EventHandlerShim<EventArgs> handler)
        {
            lock (handlers)
            {
                if (!subscribed)
                {
                    UserSettings.Default.SettingChanged += OnSettingChanged;
                    subscribed = true;
                }
                foreach (string setting in name.Split('|'))
                {
                    List<EventHandlerShim<EventArgs>> list;
                    if (!handlers.TryGetValue(setting, out list))
                        handlers[setting] = list = new List<EventHandlerShim<EventArgs>>();
                    // Adding the same handler twice means it is forwarded twice for each change.
                    list.Add(handler);
                }
            }
        }

        /// <summary>
        /// Names with no entry are ignored, and List.Remove drops only one occurrence per call.
        /// </summary>
        public void Remove_SettingChanged(string name, EventHandlerShim<EventArgs> handler)
        {
            lock (handlers)
            {
                foreach (string setting in name.Split('|'))
                {
                    List<EventHandlerShim<EventArgs>> list;
                    if (handlers.TryGetValue(setting, out list))
                        list.Remove(handler);
                }
            }
        }

        void OnSettingChanged(object sender, SettingChangedEventArgs e)
        {
            List<EventHandlerShim<EventArgs>> list;
            EventHandlerShim<EventArgs>[] targets;
            lock (handlers)
            {
                if (!handlers.TryGetValue(e.Name, out list))
                    return;
                // The copy lets handlers be forwarded outside the lock, so a handler may add or
                // remove handlers without changing this loop.
                targets = list.ToArray();
            }
            // Handlers get no sender and empty arguments, so they know which setting changed only
            // from the name they registered with.
            foreach (EventHandlerShim<EventArgs> target in targets)
                target.ForwardEvent(null, EventArgs.Empty);
        }
    }

    internal class ApplicationStatic : RemoteStatic
    {
        static ApplicationStatic instance;

        public static ApplicationStatic Instance
        {
            get { return instance ?? (instance = SingleCall.Create<ApplicationStatic>()); }
        }

        public ImportOptions CreateImportOptions()
        {
            return new ImportOptions();
        }

        public void ReportStatus(string message, StatusMessageType type, TaskShim shim)
        {
            // The shim is wrapped in an application task, so the report can run the add-in's
            // callback.
            Execute(Access.PermittedWrite, UseThread.Main, () => ApplicationManager.Application.ReportStatus(message, type, new OblaLio.Task(() => shim.Execute())));
        }
    }
}
