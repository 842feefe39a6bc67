/*
 * Holds boolean startup flags in an in-memory hashtable behind one shared Default instance. The
 * typed properties and the string-keyed indexer read and write the same entries.
 */
using System.Collections;

namespace Sims4TrayImporter {
	internal sealed class AppSettings {
		public static AppSettings Default { get; } = new AppSettings();

		public AppSettings() {
			Properties = new PropertyCollection();
		}

		#region Declarations
		public PropertyCollection Properties { get; }

		public bool NoGameCheck {
			get { return Properties[nameof(NoGameCheck)]; }
			set { Properties[nameof(NoGameCheck)] = value; }
		}

		public bool SafeMode {
			get { return Properties[nameof(SafeMode)]; }
			set { Properties[nameof(SafeMode)] = value; }
		}
		public bool SafeMode_LastBootFailed {
			get { return Properties[nameof(SafeMode_LastBootFailed)]; }
			set { Properties[nameof(SafeMode_LastBootFailed)] = value; }
		}
		#endregion
		public class PropertyCollection {
			Hashtable innerHashtable;
			public PropertyCollection() {
				this.innerHashtable = new Hashtable();
			}
			public bool this[string key] {
				// A key that was never set reads as false, because the missing entry casts to a
				// null bool? and GetValueOrDefault turns that into false.
				get => ((bool?)innerHashtable[key]).GetValueOrDefault();
				set { innerHashtable[key] = value; }
			}
		}
	}
}
