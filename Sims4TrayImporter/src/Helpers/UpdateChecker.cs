/*
 * Decides, from persisted update settings and the running version, whether the program counts as
 * outdated and whether an update check is due. AppUpdatedCheck compares the stored version with
 * the release version and sets FirstLaunch and IsOutdated. It also clears cached update data on
 * first launch or a version change. ShouldCheck reads FirstLaunch, so AppUpdatedCheck must run
 * first. CanCheck limits checks to one a minute.
 */
using System;
using System.ComponentModel;

namespace Sims4TrayImporter.Helpers
{
    class UpdateChecker
    {
        /// <summary>
        /// Order matters: values are compared with &lt; and &gt;, Default through TriMonthly is the
        /// accepted range, and Monthly to TriMonthly are consecutive, so their distance gives a
        /// month count.
        /// </summary>
        public enum UpdateCheckSchedule
        {
            Default,
            Never,
            Launch,
            Daily,
            Weekly,
            BiWeekly,
            Monthly,
            BiMonthly,
            TriMonthly,
            Days
        }

        [DefaultValue(UpdateCheckSchedule.Default)]
        public UpdateCheckSchedule CheckSchedule
        {
            get
            {
                return Properties.UpdateSettings.Default.GetValueOrDefault<UpdateCheckSchedule>("UpdateSchedule", UpdateCheckSchedule.Default);
            }
        }

        public DateTime? LastCheck
        {
            get
            {
                return Properties.UpdateSettings.Default.GetValueOrDefault<DateTime?>("UpdateLastCheck", null);
            }
        }

        public DateTime? NextCheck
        {
            get
            {
                return Properties.UpdateSettings.Default.GetValueOrDefault<DateTime?>("UpdateNextCheck", null);
            }
        }

        public DateTime? DialogLastShown
        {
            get
            {
                return Properties.UpdateSettings.Default.GetValueOrDefault<DateTime?>("UpdateDialogShown", null);
            }
        }

        public Version ReleaseVersion
        {
            get
            {
                return AppInfo.Version;
            }
        }

        public bool FirstLaunch { get; private set; }

        public bool IsOutdated { get; private set; }

        /// <summary>
        /// Returns true only when the stored version shows an upgrade or downgrade and the release
        /// counts as outdated; on any version change, or on first launch, it resets the stored update state.
        /// </summary>
        public bool AppUpdatedCheck()
        {
            bool bFirstLaunch = false;
            bool bIsOutdated = false;

            // Compara a versão "oficial" e a versão gravada na última execução do programa para verificar
            // se ele já foi atualizado. 
            // Efetua as alterações necessárias nas propriedades (novas execuções com a versão antiga não 
            // devem exibir informações de atualizações).
            Version version = ReleaseVersion;
            Version settingVer;
            var settings = Properties.UpdateSettings.Default;
            // Version.TryParse needs at least major.minor, so a missing setting read as "0" fails
            // and counts as first launch, as does a stored 0.0. A first launch is outdated once
            // the release is seven days old.
            if (!Version.TryParse(settings.CurrentVersion ?? "0", out settingVer) || (settingVer.CompareTo(new Version(0, 0)) == 0)) // Primeiro uso do programa
            {
                settingVer = new Version(0, 0);
                bFirstLaunch = true;
                bIsOutdated = CheckIsOutdated(AppInfo.ReleaseDate, 7);
            }
            else
            {
                // Version.CompareTo returns -1, 0 or 1, so -1 means the stored version is older
                // than the running one.
                int cmp = settingVer.CompareTo(version);
                if (cmp == -1) // Atualizou o programa
                {
                    bIsOutdated = CheckIsOutdated(AppInfo.ReleaseDate);
                }
                else if (cmp > 0) // Downgrade do programa
                {
                    bIsOutdated = true;
                }
            }

            this.FirstLaunch = bFirstLaunch;
            this.IsOutdated = bIsOutdated;

            // Only first launch or a version change clears the cached update data, so later
            // runs of the same version keep it.
            if (bFirstLaunch || bIsOutdated || settingVer.CompareTo(version) != 0)
            {
                settings.CurrentVersion = version.ToString();
                settings.UpdateAvailable = false;
                settings.PropertyValues["UpdateDate"].PropertyValue = null;
                // Last-check time and dialog timestamp survive an upgrade, so CanCheck and the
                // seven-day dialog pause in ShouldCheck carry across versions. Only a first launch
                // clears them.
                if (bFirstLaunch)
                {
                    settings.PropertyValues["UpdateLastCheck"].PropertyValue = null;
                }
                settings.PropertyValues["UpdateNextCheck"].PropertyValue = null;
                settings.UpdateUrl = null;
                settings.UpdateVersion = null;
                if (bFirstLaunch)
                {
                    settings.PropertyValues["UpdateDialogShown"].PropertyValue = null;
                }
                settings.Save();

                // The result follows bIsOutdated, whether that came from first launch, upgrade or
                // downgrade.
                if (bIsOutdated)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true with no release date, a future release, or a release nDays or more old.
        /// Inside that window it pushes now forward by the elapsed time. It is outdated when that
        /// point is in a later month on or after the release day. With an earlier day, its month
        /// number must be more than one higher, and years are ignored. Release Mar 10: on Mar 25
        /// the point is Apr 9, so false; on Mar 28 it is Apr 15, so true.
        /// </summary>
        private bool CheckIsOutdated(DateTime? releaseDate, int nDays = 30)
        {
            if (releaseDate != null)
            {
                var now = DateTime.Now;
                var diff = now - releaseDate.Value;
                var now2 = now.Add(diff);
                if (!(diff.TotalDays < 0 || diff.TotalDays >= nDays))
                {
                    if (now2.Month != releaseDate.Value.Month)
                    {
                        if (now2.Day < releaseDate.Value.Day)
                        {
                            return (now2.Month - releaseDate.Value.Month) > 1;

                        }
                        else
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A check is allowed when none is recorded or more than one minute has passed since the
        /// last one.
        /// </summary>
        public bool CanCheck()
        {
            var lastCheck = LastCheck;
            if (lastCheck != null)
                return ((DateTime.Now - lastCheck.Value).TotalMinutes > 1);
            else
                return true;
        }

        public bool ShouldCheck()
        {
            var now = DateTime.Now;
            // Unless this is the first launch, a dialog shown less than seven whole days ago
            // suppresses the check.
            if (!FirstLaunch && DialogLastShown != null)
            {
                var diff = now - DialogLastShown.Value;
                if (diff.Days < 7)
                    return false;
            }
            var schedule = CheckSchedule;
            // Values outside Default to TriMonthly, including Days, fall back to Default, which
            // CalcNextSchedule treats as Monthly.
            if (schedule < UpdateCheckSchedule.Default || schedule > UpdateCheckSchedule.TriMonthly) // Alteração manual dos valores
                schedule = UpdateCheckSchedule.Default;

            if (schedule == UpdateCheckSchedule.Never || schedule > UpdateCheckSchedule.TriMonthly)
                return false;

            if (schedule == UpdateCheckSchedule.Launch)
                return true;

            DateTime dateTime;

            dateTime = AppInfo.ReleaseDate.Value;

            DateTime dtNextCheck;
            if (FirstLaunch) // Primeiro uso do programa
            {
                dtNextCheck = dateTime;
            }
            else
            {
                var lastCheck = LastCheck;
                // The base is the later of the last check and the release date, so a check
                // recorded before the release is ignored.
                var dtLastCheck = (lastCheck == null ? dateTime : (lastCheck.Value.Ticks > dateTime.Ticks ? lastCheck.Value : dateTime));
                dtNextCheck = dtLastCheck;
            }

            var nextCheck = NextCheck;
            // A stored NextCheck with positive ticks takes precedence over the computed schedule,
            // even on first launch.
            if (nextCheck != null && nextCheck.Value.Ticks > 0)
                return (DateTime.Compare(now, nextCheck.Value) >= 0);
            else
                return (DateTime.Compare(now, CalcNextSchedule(dtNextCheck, schedule)) >= 0);
        }

        /// <summary>
        /// Only Default and Daily through TriMonthly are handled. Other values throw, and
        /// ShouldCheck filters Never, Launch and out-of-range values before calling.
        /// </summary>
        private DateTime CalcNextSchedule(DateTime dateTime, UpdateCheckSchedule schedule)
        {
            switch (schedule)
            {
                case UpdateCheckSchedule.Daily:
                    return dateTime.AddDays(1);

                case UpdateCheckSchedule.Weekly:
                    return dateTime.AddDays(7);

                case UpdateCheckSchedule.BiWeekly:
                    return dateTime.AddDays(14);

                case UpdateCheckSchedule.Default:
                case UpdateCheckSchedule.Monthly:
                case UpdateCheckSchedule.BiMonthly:
                case UpdateCheckSchedule.TriMonthly:
                    if (schedule == UpdateCheckSchedule.Default)
                        schedule = UpdateCheckSchedule.Monthly;
                    // Monthly gives 1, BiMonthly 2 and TriMonthly 3 months, so a Feb 1 base with
                    // BiMonthly becomes Apr 1.
                    var nMonths = schedule - UpdateCheckSchedule.Monthly + 1;
                    return dateTime.AddMonths(nMonths);

                default:
                    throw new InvalidEnumArgumentException("schedule", (int)schedule, typeof(UpdateCheckSchedule));
            }
        }
    }
}
