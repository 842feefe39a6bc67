/*
 * Wraps one parsed tray item together with where it came from and the per-row state the import
 * list needs. Id, name, description, creator, date and type all read through TrayItem.Metadata, so
 * TrayItem must be set before any of them is read; the parameterless constructor leaves it null.
 * LoadContent creates these objects, GetImage fills Image, and DrawItem paints from them.
 */
using DRASANEX.Sims4.Network.Consts;
using SharpCompress.Archives;
using SharpCompress.Common;
using Sims4.UserData;
using System;
using System.Buffers;
using System.ComponentModel;
using System.Drawing;
using Sims4TrayImporter.Helpers;

namespace Sims4TrayImporter.Dialogs
{
    partial class ImportItemsForm
    {
        private class ImportItem
        {
            public ImportItem()
            {
            }
            public ImportItem(TrayItem trayItem, FileLink fileLink)
            {
                this.TrayItem = trayItem;
                this.FileSource = fileLink;
            }
            public ImportItem(TrayItem trayItem)
            {
                this.TrayItem = trayItem;
            }

            public TrayItem TrayItem
            {
                get;
                set;
            }
            public FileLink FileSource
            {
                get;
                set;
            }

            public ulong Id => this.TrayItem.Metadata.Id;
            public string Name => this.TrayItem.Metadata.Name;
            public string Description => this.TrayItem.Metadata.Description;
            public string CreatorName => this.TrayItem.Metadata.CreatorName;
            public DateTime LastModified => Sims4.UserData.Utility.TimestampToDateTime(this.TrayItem.Metadata.ItemTimestamp, true);
            public ExchangeItemTypes Type => this.TrayItem.Metadata.Type;

            public Image Image
            {
                get;set;
            }

            public bool IsSelected
            {
                get;
                set;
            }

            public bool HasMods
            {
                get;set;
            }
            /// <summary>
            /// Set only for items read from solid archives, so that GetImage reads their thumbnail
            /// from thumbnailCache instead of reopening the archive.
            /// </summary>
            public bool UseCaching
            {
                get; set;
            }
        }
    }
}
