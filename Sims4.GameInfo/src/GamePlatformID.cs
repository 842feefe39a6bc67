/*
 * Lists the platforms a game installation can report, where Unknown is zero and the default.
 */
using Sims4.GameInfo.Helpers;
using Sims4.GameInfo.Runtime.Attributes;
using Sims4.GameInfo.Runtime.Handlers;

namespace Sims4.GameInfo {
    public enum GamePlatformID {
        Unknown = 0,
        Windows,
        MacOS,
        Xbox,
        PlayStation,
        Linux,
    }
}
