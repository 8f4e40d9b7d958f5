/*
 * Builds a three-entry string-keyed dictionary: a type marker, a library-properties object made
 * from the name and version, and the caller's exports. Build hands that dictionary back.
 */
using System.Collections.Generic;
using Ace.Manifests;
using App.Strings;

namespace Ace
{
    internal class ManifestBuilder
    {
        private readonly Dictionary<string, object> _dict = new Dictionary<string, object>();

        public ManifestBuilder(string name, string version, object exports)
        {
            _dict[StringTable.GetManifestTypeKey()] = StringTable.GetManifestTypeValue();
            _dict[StringTable.GetManifestPropertiesKey()] = new LibraryManifestLibraryProperties(name, version);
            _dict[StringTable.GetManifestExportsKey()] = exports;
        }
        
        [ScriptName(PreserveCase = true)]
        public Dictionary<string, object> Build()
        {
            // Returns the builder's own dictionary instance, so changes a caller makes to it also
            // show up in any later Build result.
            return _dict;
        }
    }
}
