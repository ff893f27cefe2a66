// Stand-in for an outside script-editor library (not the CAD application): the attribute that tells the editor's completion how a member is used, kept as given.
using System;

namespace OblaLio.ScriptEditor
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ScriptIntellisenseCustomUsageAttribute : Attribute
    {
        public ScriptIntellisenseCustomUsageAttribute(string usage)
        {
            Usage = usage;
        }

        public string Usage { get; private set; }
    }
}
