/*
 * An empty class marked ScriptImport that declares no members.
 */
using System.Runtime.CompilerServices;

namespace Ace.Timings.Ace.Timings
{
    [ScriptImport]
    public class Preserve
    {
    }
}
