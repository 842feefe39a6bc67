/*
 * Tags an assembly or class with one GamePlatformID, which derived classes inherit; it can be
 * applied only once per target.
 */
using System;
using System.Reflection;
using Sims4.GameSetup;

namespace Sims4.Runtime.Attributes {
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class PlatformSupportAttribute : Attribute {
		/// <summary>
		/// Platform stays at the enum's zero value unless set as a named argument.
		/// </summary>
		public PlatformSupportAttribute() { }
		public PlatformSupportAttribute(GamePlatformID platform) { Platform = platform; }

		public GamePlatformID Platform { get; set; }
	}
}
