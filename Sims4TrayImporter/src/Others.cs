using Microsoft.Web.WebView2.WinForms;
using Sims4TrayImporter.Controls;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

namespace Sims4TrayImporter
{
    /// <summary>
    /// CCStoreFormat, to store in XML, CCItemInfoFlags, CCUrlListFlags
    /// </summary>
    internal enum CCStoreFormat
    {
        /// <summary>
        /// default [ used by game client ]
        /// </summary>
        Default = 0,
        /// <summary>
        /// Database only [ device version of CatalogDefs.xml ] [ CatalogData.db ]
        /// </summary>
        FullDatabase = 1,   
        /// <summary>
        /// Essentials
        /// </summary>
        Essentials = 2,      
    }

    /// <summary>
    /// Combinable per-item change flags; None means unchanged.
    /// </summary>
    [Flags]
    internal enum CCItemInfoFlags
    {
        None = 0x0,
        New = 0x1,
        Updated = 0x2,
        Deleted = 0x4,
        Invalid = 0x8
    }

    [Flags]
    internal enum CCUrlListFlags
    {
        /// <summary>
        /// Zero means a writable, user-defined entry, so any non-zero ReadOnly bit locks it.
        /// </summary>
        None = 0x0,     // default must be writable [ user-defined ]
        ReadOnly = 0x1,
        Updated = 0x2,
        New = 0x4,
        Deleted = 0x8,
        NotLinked = 0x10,
    }


    [Flags]
    internal enum CCUrlRoles
    {
        None        = 0,
        Home        = (1 << 0),
        Set         = (1 << 1),
        /// <summary>
        /// Collection is an alias of Set and shares its bit, so the two can't be told apart once
        /// stored.
        /// </summary>
        Collection  = Set,
        Download    = (1 << 2),
        Alt         = (1 << 3),
        Social      = (1 << 4)
    }

    internal enum CCUrlState
    {
        /// <summary>
        /// Stored as an integer, so existing values must keep their numbers.
        /// </summary>
        Valid = 0,
        Broken = 1
    }

    public enum WebLoaderStatus
    {
        None,
        DocumentLoaded,
        Offline,
        ConnectionFailure,
        DocumentError
    }

    /// <summary>
    /// All view of tabstrip types must implements this interface.
    /// </summary>
    internal interface ITabStripControllerView
    {
        /// <summary>
        /// Set by the controller that hosts this view.
        /// </summary>
        TabStripController Controller
        {
            get;
            set;
        }

        ContextPopup ContextPopup
        {
            get;
        }

        ToolStripItem[] CreateTabStripCommands();

        /// <summary>
        /// Returns the handler that was attached, so the caller can detach the same one later.
        /// </summary>
        EventHandler RegisterOverflowDropDown(TabStripController controller);
        EventHandler UnregisterOverflowDropDown(TabStripController controller);
        bool Visible { get; set; }
    }

    /// <summary>
    /// All view of tabstrip types must implements this interface.
    /// </summary>
    internal interface ITabStripControllerView<TControl> : ITabStripControllerView
    {
        /// <summary>
        /// The concrete control behind the view, typed for callers that need it.
        /// </summary>
        TControl ViewControl
        {
            get;
        }
    }
}
