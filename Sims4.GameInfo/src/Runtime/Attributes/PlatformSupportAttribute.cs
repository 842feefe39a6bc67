/*
 * Marks an assembly or class with the single game platform it supports; derived classes inherit
 * it.
 */
using System;

namespace Sims4.GameInfo.Runtime.Attributes {
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
    public class PlatformSupportAttribute : Attribute {
        /// <summary>
        /// Without an argument, Platform keeps its default, Unknown.
        /// </summary>
        public PlatformSupportAttribute() { }
        public PlatformSupportAttribute(GamePlatformID platform) {
            this.Platform = platform;
        }
        public GamePlatformID Platform { get; set; }
    }
}
