using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace SeldaZa.Windows.Forms
{
    /// <summary>
    /// Data folders of the running program, named &lt;company&gt;\&lt;product&gt; after the
    /// entry assembly (company "SeldaZa" when the assembly names none).
    /// </summary>
    public static class ApplicationHelper
    {
        /// <summary>The folder shared by all users (created when missing).</summary>
        public static string CommonAppDataPath => GetCommonAppDataPath(true);

        /// <summary>
        /// The folder shared by all users. That folder is not writable by users outside Windows,
        /// so there the user's local data folder is used. With <paramref name="create"/> the
        /// folder is created when missing.
        /// </summary>
        public static string GetCommonAppDataPath(bool create)
        {
            var root = NativeMethods.IsWindows ? Environment.SpecialFolder.CommonApplicationData : Environment.SpecialFolder.LocalApplicationData;
            return GetDataPath(root, false, create);
        }

        internal static string GetDataPath(Environment.SpecialFolder root, bool withVersion, bool create)
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? typeof(ApplicationHelper).Assembly;
            string company = assembly.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
            string product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
            if (string.IsNullOrWhiteSpace(company))
            {
                company = "SeldaZa";
            }
            if (string.IsNullOrWhiteSpace(product))
            {
                product = assembly.GetName().Name;
            }
            string path = Path.Combine(Environment.GetFolderPath(root, Environment.SpecialFolderOption.DoNotVerify), company, product);
            if (withVersion)
            {
                path = Path.Combine(path, assembly.GetName().Version.ToString());
            }
            if (create)
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }
    }

    public static class ApplicationExtensions
    {
        /// <summary>The program's main window: the first open form, or null.</summary>
        public static Form GetMainForm()
        {
            foreach (Form form in Application.OpenForms)
            {
                if (!form.IsDisposed && form.Owner == null)
                {
                    return form;
                }
            }
            return null;
        }

        /// <summary>
        /// The user's local data folder of the program, without the version sub-folder when
        /// <paramref name="ignoreVersion"/> is set; created when missing with
        /// <paramref name="create"/>.
        /// </summary>
        public static string GetLocalUserAppDataPath(bool ignoreVersion, bool create)
        {
            return ApplicationHelper.GetDataPath(Environment.SpecialFolder.LocalApplicationData, !ignoreVersion, create);
        }
    }
}
