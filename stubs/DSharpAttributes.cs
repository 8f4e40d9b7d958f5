// Stand-in for the DSharp compiler's attributes: the compiler is not to be had, and in plain .NET
// these attributes only mark code as the compiler would read it.
using System;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Marks a type as imported from script, so no code is generated for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ScriptImportAttribute : Attribute
    {
    }
}

namespace Ace
{
    /// <summary>
    /// Sets how a member is named on the script side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ScriptNameAttribute : Attribute
    {
        public bool PreserveCase { get; set; }
    }
}

namespace Ace.Library.Build.CompilerServices.Attributes
{
    /// <summary>
    /// Registers a type under a short name for the script side.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RegisterTypeAttribute : Attribute
    {
        public RegisterTypeAttribute(string name)
        {
        }
    }
}
