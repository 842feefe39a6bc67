using Sims4.GameInfo;
using Sims4.UserData;
using System.Diagnostics.CodeAnalysis;

namespace Sims4TrayImporter.Controls
{
    public enum UserNameOption
    {
        /// <summary>
        /// All is zero, so an unset value means no name filter.
        /// </summary>
        All = 0,
        Me,
        Others,
        Maxis,
        // Names the callers use for the same values.
        None = All,
        MeFilter = Me,
        OthersFilter = Others,
    }
}
