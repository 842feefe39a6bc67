/*
 * Lets the user browse each collection's thumbnails by size, open a picture to replace one size or
 * all of them, and write the replacements back in the stored tray format. OnLoad fills the list
 * and checks a size button, then OnShown runs UpdateSelection, which turns the selected row and
 * checked button into _selectedIndex and _selectedSizeIndex and calls LoadImage to show the
 * picture through ReadTrayImage and the caches. btnReplaceImage_Click resizes the opened picture
 * with ImageUpdater, stores the result with its offset and quality in dictionaries keyed by
 * TrayImage, and marks the image and its collection dirty. btnApply_Click later walks the dirty
 * images, encodes each with ImageUpdater.EncodeImage, moves the old file to a backup, overwrites
 * it and clears the replacement caches. Size and list events share one EventDelayer, so a burst of
 * changes causes a single reload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using SeldaZa.IO;
using Sims4.UserData;
using Sims4.GameData.IO;

using System.Drawing.Imaging;
using Sims4TrayImporter.Drawing;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using SeldaZa.Imaging;

namespace Sims4TrayImporter.Dialogs
{
    // The tray image codec (Sims4.UserData); Sims4TrayImporter.Utility would shadow it here.
    using Utility = Sims4.UserData.Utility;

    /// <summary>
    /// Dialog with one row per collection. It shows each thumbnail size, replaces pictures and
    /// writes them back in the game's format.
    /// </summary>
    internal class AddImageForm
        : Form, Sims4TrayImporter.Controls.IUpdateLocale
    {
        /// <summary>
        /// Builds the two size-button tables and keeps the dialog object whose Images list and
        /// preselection drive the form.
        /// </summary>
        public AddImageForm(AddImageDialog dlg)
        {
            // InitializeComponent must run first, because the arrays below capture control
            // references that stay null until it creates them.
            InitializeComponent();

            // Position i here matches layout index i, the value UpdateSelection stores in
            // sizeLayoutIndex, so only the panel at that position is shown.
            sizeLayoutPanels = new FlowLayoutPanel[]
            {
                imageSizeLayout1,
                imageSizeLayout2
            };
            // Each row is indexed by the low bits of the size value. The null entries keep those
            // positions empty in the second layout, which has only two buttons.
            sizeControlArrays = new RadioButton[][]
            {
                new RadioButton[]
                {
                    rbSize1, rbSize2, rbSize3, rbSize4, rbSize5
                },
                new RadioButton[]
                {
                    null, null, rbSize13, rbSize14, null
                },
            };

            // Rows of listThumbs are added in _dlg.Images order, so a list row index is also an
            // index into _dlg.Images.
            _dlg = dlg;
            // The column is kept narrower than the list by the scroll bar width plus 3, so no
            // horizontal scroll bar appears.
            columnHeader1.Width = listThumbs.Width - SystemInformation.VerticalScrollBarWidth - 3;
        }

        /// <summary>
        /// Source of the collections. Every index in this form, whether _selectedIndex, a list row
        /// or e.ItemIndex, indexes _dlg.Images.
        /// </summary>
        private AddImageDialog _dlg;

        /// <summary>
        /// Two rows of size buttons. UpdateSelection picks one by sizeLayoutIndex and keeps it in
        /// sizeControlArray.
        /// </summary>
        private RadioButton[][] sizeControlArrays;
        /// <summary>
        /// Starts at -1, so the first UpdateSelection with a selection always sees a layout change
        /// and sets sizeControlArray and the panel visibility.
        /// </summary>
        private int sizeLayoutIndex = -1;
        /// <summary>
        /// Null until the first UpdateSelection that finds a selected row; only UpdateSelection
        /// reads it.
        /// </summary>
        private RadioButton[] sizeControlArray;
        private FlowLayoutPanel[] sizeLayoutPanels;

        /* Image caches */
        private Dictionary<TrayImageCollection, TrayImage> _collectionCache
            = new Dictionary<TrayImageCollection, TrayImage>();
        /// <summary>
        /// Decoded pictures from ReadTrayImage, including the blank bitmaps made for missing files.
        /// Entries are never removed, so each TrayImage is read from its source at most once while
        /// the form is open.
        /// </summary>
        private Dictionary<TrayImage, Image> _imageCache
            = new Dictionary<TrayImage, Image>();
        /// <summary>
        /// Original file bytes of an opened JPEG that already had the exact thumbnail size.
        /// btnApply_Click wraps these bytes instead of encoding the resized picture again.
        /// </summary>
        private Dictionary<TrayImage, Stream> _applyImageStreamCache
            = new Dictionary<TrayImage, Stream>();
        /// <summary>
        /// Resized replacement pictures waiting for Apply. LoadImage and listThumbs_DrawItem show
        /// an entry from here in place of the stored picture, and btnApply_Click reads one for each
        /// dirty image.
        /// </summary>
        private Dictionary<TrayImage, Image> _applyImageCache
            = new Dictionary<TrayImage, Image>();
        /// <summary>
        /// Offset and quality per replacement, added together with the _applyImageCache entry.
        /// qualityValue_ValueChanged edits these objects in place. btnApply_Click clears the two
        /// caches above but not this one.
        /// </summary>
        private Dictionary<TrayImage, ImageSettings> _applyImageSettings
            = new Dictionary<TrayImage, ImageSettings>();

        /// <summary>
        /// Blank bitmaps for sizes a collection lacks, keyed by the temporary TrayImage that
        /// LoadImage creates. Each LoadImage call for a missing size makes a new TrayImage and a
        /// new bitmap.
        /// </summary>
        private Dictionary<TrayImage, Image> _tempImageCache
            = new Dictionary<TrayImage, Image>();

        /// <summary>
        /// The image LoadImage last chose, which can be a temporary one. Replacing, extracting and
        /// quality edits all act on it.
        /// </summary>
        private TrayImage selectedImage;
        /// <summary>
        /// Row in listThumbs and _dlg.Images; -1 until UpdateSelection sees a selected row.
        /// </summary>
        private int _selectedIndex = -1;
        /// <summary>
        /// Holds the TrayImageSize value as an int: 0 to 4 in the first layout, 18 or 19 in the
        /// second, or -1 when no size button is checked.
        /// </summary>
        private int _selectedSizeIndex = -1;

        /// <summary>
        /// UpdateSelection overwrites this with the distinct sizes of the selected collection
        /// before any button is enabled from it.
        /// </summary>
        private TrayImageSize[] supportedSizes = new TrayImageSize[]
        {
            TrayImageSize.Medium,
            TrayImageSize.Large
        };

        /// <summary>
        /// Adds one ListViewItem per collection, checks the size button matching the dialog's
        /// preselected size and selects a row, all with the change handlers switched off.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Handlers stay off while the items and radio buttons are set, so no reload runs
            // during setup. OnShown then does the single UpdateSelection.
            _eventsDisabled = true;
            // BeginUpdate and EndUpdate keep the list from repainting for every Add.
            listThumbs.BeginUpdate();

            // Items carry no text or picture, because listThumbs_DrawItem paints the thumbnail.
            // The Name is the collection's Index, while the row order follows _dlg.Images.
            foreach (var k in _dlg.Images)
            {
                listThumbs.Items.Add(new ListViewItem()
                {
                    Name = k.Index.ToString()
                });
            }

            // With no collections nothing is selected, so UpdateSelection later does nothing and
            // the viewer stays empty.
            if (_dlg.Images.Count > 0)
            {
                // A preselected index also brings its size. Otherwise row 0 is chosen with the
                // buttons the designer left checked, rbSize4 in the first layout and rbSize14 in
                // the second.
                if (_dlg.SelectedIndex != -1)
                {
                    switch (_dlg.SelectedSize)
                    {
                        // Each size value checks its own button. UpdateSelection maps the checked
                        // button's position back to the same value, so this table and that mapping
                        // have to agree.
                        case TrayImageSize.Mini:
                            rbSize1.Checked = true;
                            break;
                        case TrayImageSize.Small:
                            rbSize2.Checked = true;
                            break;
                        case TrayImageSize.Medium:
                            rbSize3.Checked = true;
                            break;
                        case TrayImageSize.Large:
                            rbSize4.Checked = true;
                            break;
                        case TrayImageSize.Big:
                            rbSize5.Checked = true;
                            break;
                        case TrayImageSize.SimMedium:
                            rbSize13.Checked = true;
                            break;
                        case TrayImageSize.SimLarge:
                            rbSize14.Checked = true;
                            break;
                    }
                    // The preselected index is a row number in _dlg.Images order, the same order
                    // in which the rows were just added.
                    listThumbs.SelectedIndices.Add(_dlg.SelectedIndex);
                }
                else
                {
                    listThumbs.SelectedIndices.Add(0);
                }
            }

            listThumbs.EndUpdate();
            // Handlers are re-enabled only after EndUpdate, so none of the changes above started
            // the delayer.
            _eventsDisabled = false;

            // Runs after the list is filled, so every localized caption is set before the form is
            // first shown.
            UpdateLocale();
        }

        /// <summary>
        /// Runs once the form is visible. FixColumnWidth fits the column to the list's shown size,
        /// then UpdateSelection loads the picture for the row and size chosen in OnLoad.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            
            FixColumnWidth();
            UpdateSelection();
        }

        /// <summary>
        /// Copies localized strings onto the captions. The size buttons keep their designer texts,
        /// which are pixel sizes. It is called from OnLoad and is public through IUpdateLocale.
        /// </summary>
        public void UpdateLocale()
        {
            Text = StringsLocale.DlgImg_Title;
            btnCancel.Text = StringsLocale.Dlg_BtnClose;
            btnApply.Text = StringsLocale.Dlg_BtnApply;
            checkCreateBackups.Text = StringsLocale.DlgImg_Backups;
            btnAddImages.Text = StringsLocale.DlgImg_AddCustoms;
            btnExtractImage.Text = StringsLocale.DlgImg_Extract;
            btnReplaceImage.Text = StringsLocale.DlgImg_OpenImage;
            qualityLabel.Text = StringsLocale.DlgImg_Quality;
            qualityResetBtn.Text = StringsLocale.Cmd_Default;
            btnApplyToAllSizes.Text = StringsLocale.DlgImg_ApplyAllSizes;
            autoApplyToAllSizes.Text = StringsLocale.Dlg_BtnAuto;
            preserveCheck.Text = StringsLocale.DlgImg_Preserve;
            lbReminder.Text = StringsLocale.DlgImg_Reminder;
        }

        /// <summary>
        /// Shared CheckedChanged handler for all seven size buttons. It does nothing while OnLoad
        /// is setting them up.
        /// </summary>
        private void rbSizes_CheckedChanged(object sender, EventArgs e)
        {
            if (_eventsDisabled)
            {
                return;
            }

            // Created on first use and then kept. listThumbs_SelectedIndexChanged uses the same
            // field, so either handler can create it.
            if (_eventDelayer == null)
            {
                _eventDelayer = new Sims4TrayImporter.Controls.EventDelayer();
            }

            // Stop cancels any queued call before a new one is queued, so only the last event in a
            // burst runs UpdateSelection.
            _eventDelayer.Stop();
            // Checking one radio button unchecks another, and each raises CheckedChanged.
            // Restarting the 40 ms delay folds them into one UpdateSelection.
            _eventDelayer.DelayEvent(40, () =>
            {
                UpdateSelection();
            });
        }

        /// <summary>
        /// Shared EnabledChanged handler for the size buttons. UpdateSelection toggles Enabled, and
        /// this restyles the button to match.
        /// </summary>
        private void rbSizes_EnabledChanged(object sender, EventArgs e)
        {
            // The sender is one of the size buttons, the only controls wired to this handler in
            // InitializeComponent.
            var rb = sender as RadioButton;

            // Matches the designer's disabled look, so buttons enabled at run time look the same
            // as those enabled at design time.
            rb.ForeColor = rb.Enabled
                ? Control.DefaultForeColor
                : Color.DarkGray;
            // Silver marks an enabled button and Gainsboro a disabled one, the same two border
            // colours the designer gives the buttons.
            rb.FlatAppearance.BorderColor = rb.Enabled
                ? Color.Silver
                : Color.Gainsboro;
        }

        /// <summary>
        /// Shows the picture for _selectedIndex and _selectedSizeIndex in pictureViewer1 and sets
        /// the offset and quality boxes from it. UpdateSelection and btnReplaceImage_Click call it
        /// after changing those indices or the caches.
        /// </summary>
        private void LoadImage()
        {
            // With no row or no checked size, only the extract button is turned off, and the
            // viewer keeps its last picture.
            if (_selectedIndex == -1 || _selectedSizeIndex == -1)
            {
                btnExtractImage.Enabled = false;
                return;
            }

            var col = _dlg.Images[_selectedIndex];
            // _selectedSizeIndex already holds the enum value, for example 19 for the 640 x 640
            // button, so a plain cast is enough.
            var size = (TrayImageSize)_selectedSizeIndex;

            // When the collection lacks this size, a blank temporary image of that size is shown
            // instead. It is named after the collection's last image.
            var image = col.Images.FirstOrDefault(k => k.Size == size);
            if (image == null)
            {
                /* We'll need to create a temp image */
                image = col.Images.LastOrDefault();
                // A collection with no images at all leaves image null, and then the viewer is
                // left as it was.
                if (image != null)
                {
                    // The temporary image takes the collection's type and a name built from the
                    // last image's name, the row index and the wanted size, and it points back at
                    // the collection.
                    var newImage = new TrayImage(col.Type,
                        TrayImage.CreateName(image.Name, col.Type, _selectedIndex, size))
                    {
                        Collection = col,
                        Flags = TrayImageFlags.Temporary,
                    };
                    
                    // The blank has the full thumbnail size, for example 256 x 256 for SimMedium,
                    // so the viewer shows an empty area of the right size.
                    var thumbSize = TrayImage.GetThumbnailImageSize(size);
                    var bmp = new Bitmap(thumbSize.Width, thumbSize.Height);

                    // Keyed by the new temporary image, so the lookup below finds the blank
                    // without reading any file.
                    _tempImageCache[newImage] = bmp;

                    image = newImage;
                }
            }

            // Stored even when null, which makes btnReplaceImage_Click return at once.
            selectedImage = image;
            if (image != null)
            {
                Image cachedImage;
                // A replaced image restores its own offset and quality. Otherwise the offset is
                // zero and the quality goes back to the default 90.
                if (_applyImageCache.TryGetValue(image, out cachedImage))
                {
                    pictureViewer1.Image = cachedImage;
                    
                    // btnReplaceImage stores settings alongside every _applyImageCache entry.
                    var settings = _applyImageSettings[image];
                    // The range runs from the offset to its negation, with the value at the
                    // offset. Example: an offset of -50 gives a range of -50 to 50 with the value
                    // -50.
                    horizontalValue.Minimum = settings.x;
                    horizontalValue.Maximum = settings.x * -1;
                    horizontalValue.Value = settings.x;
                    verticalValue.Minimum = settings.y;
                    verticalValue.Maximum = settings.y * -1;
                    verticalValue.Value = settings.y;
                    // Setting the value fires qualityValue_ValueChanged. selectedImage is already
                    // this image, so that handler writes the same quality back into these
                    // settings.
                    qualityValue.Value = settings.quality;
                }
                else
                {
                    // A temporary image is served from _tempImageCache; any other image goes
                    // through ReadTrayImage and its cache.
                    pictureViewer1.Image = _tempImageCache.TryGetValue(image, out cachedImage)
                        ? cachedImage
                        : ReadTrayImage(image);

                    // Minimum, maximum and value all at zero lock the offset boxes at 0 for a
                    // picture without a replacement.
                    horizontalValue.Minimum = 0;
                    horizontalValue.Maximum = 0;
                    horizontalValue.Value = 0;

                    verticalValue.Minimum = 0;
                    verticalValue.Maximum = 0;
                    verticalValue.Value = 0;

                    // Setting 90 fires qualityValue_ValueChanged, which turns the reset button
                    // off. This image has no settings entry, so nothing is stored.
                    qualityValue.Value = 90;
                }
            }

            btnExtractImage.Enabled = true;
        }

        /// <summary>
        /// Returns the decoded picture for a TrayImage and keeps it in _imageCache. The source is
        /// the image's own Stream when set, or else its file copied into memory. A missing file
        /// yields a blank bitmap of the thumbnail size, and the image is marked broken.
        /// </summary>
        private Image ReadTrayImage(TrayImage trayImage)
        {
            Image img;
            if (!_imageCache.TryGetValue(trayImage, out img))
            {
                /* We'll try to cache the image if we can */
                Stream mem;
                // A TrayImage's own Stream is used directly. It is rewound after loading so it is
                // left at the start for the next reader.
                if (trayImage.Stream != null)
                {
                    mem = trayImage.Stream;
                }
                else
                {
                    // The file's bytes are copied into memory, and the using closes the file right
                    // after the copy.
                    mem = new MemoryStream();
                    if (File.Exists(trayImage.Filename))
                    {
                        using (var stream = SafeFileAccess.OpenRead(trayImage.Filename))
                        {
                            stream.CopyTo(mem);
                            mem.Flush();
                        }
                    }
                    else
                    {
                        /* An empty image for a missing file */
                        var size = new ImageUpdater().GetThumbnailImageSize((ImageUpdater.ThumbnailImageSize)trayImage.Size);
                        // The blank is cached like a decoded picture, so the message below appears
                        // only once per image.
                        _imageCache[trayImage] = img = new Bitmap(size.Width, size.Height,
                            System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                        // IsBroken makes btnExtractImage_Click save this blank as PNG instead of
                        // decoding a file that is not there.
                        trayImage.IsBroken = true;
                        MessageBox.Show(this, "Oops! The file you are trying to load is missing!");

                        return img;
                    }
                }

                // This rewind also matters on the file path, because CopyTo left mem at its end.
                mem.Seek(0, SeekOrigin.Begin);
                _imageCache[trayImage] = img = Utility.LoadImageWithAlpha(mem);
                mem.Seek(0, SeekOrigin.Begin);
            }
            return img;
        }

        /// <summary>
        /// Opens a picture and prepares a replacement for the selected size, or for every size in
        /// the collection that the picture is large enough to fill. Each replacement is resized by
        /// ImageUpdater.AdjustImage and stored in _applyImageCache together with its offset and the
        /// current quality. Nothing is written to disk until Apply.
        /// </summary>
        private void btnReplaceImage_Click(object sender, EventArgs e)
        {
            if (selectedImage == null)
            {
                return;
            }

            // The filter is set on every click from the current locale.
            openFileDialog1.Filter = StringsLocale.ImagesFilter;
            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                // With the Auto box hidden or checked, every size in the collection is replaced,
                // not just the selected one.
                var images = !autoApplyToAllSizes.Visible || autoApplyToAllSizes.Checked
                    ? selectedImage.Collection.Images.ToArray()
                    : new TrayImage[] { selectedImage };

                // One ImageUpdater serves every size in the loop, because it keeps no state
                // between calls.
                var upd = new ImageUpdater();
                // The picture is loaded once, and every size is resized from this same source.
                var image = Image.FromFile(openFileDialog1.FileName);

                // The source size drives both the fit test and the exact-size JPEG case below.
                var imgSize = image.Size;
                var imgExt = Path.GetExtension(openFileDialog1.FileName).ToLower();
                // Only the extension decides whether the source counts as JPEG. The shortcut below
                // needs a JPEG so its bytes can be kept as they are.
                var isJpg = imgExt == ".jpg" || imgExt == ".jpeg";

                foreach (var trayImage in images)
                {
                    // Example: for Large the target is 591 x 394. A 600 x 400 picture fills it,
                    // while a 500 x 400 one is skipped unless Large is the selected size.
                    var imageSize = upd.GetThumbnailImageSize((ImageUpdater.ThumbnailImageSize)trayImage.Size);

                    // Other sizes are filled only when the picture covers them in both dimensions,
                    // so they are never upscaled. The selected size is always replaced.
                    if ((imgSize.Width >= imageSize.Width && imgSize.Height >= imageSize.Height) ||
                        (selectedImage == trayImage) /* Ignore constraints for the selected one */)
                    {
                        // Sizes already replaced keep their picture, except the selected one.
                        if (!trayImage.IsDirty || trayImage == selectedImage)
                        {
                            // The offset is taken from the source picture before resizing. It is
                            // zero when the picture already has the target size.
                            var oldOffset = upd.GetNewOffset(image, (ImageUpdater.ThumbnailImageSize)trayImage.Size);
                            // For a picture that already has the exact size, AdjustImage returns
                            // the opened Image itself, so that entry shares the source object.
                            var imgone = upd.AdjustImage(image, (ImageUpdater.ThumbnailImageSize)trayImage.Size);
                            // Both flags are needed, because btnApply_Click skips collections that
                            // are not dirty and then images that are not dirty.
                            trayImage.IsDirty = true;
                            trayImage.Collection.IsDirty = true;

                            _applyImageCache[trayImage] = imgone;
                            // The quality is the box's value at the moment of replacement. Later
                            // edits reach only the selected image's entry, through
                            // qualityValue_ValueChanged.
                            _applyImageSettings[trayImage] = new ImageSettings()
                            {
                                quality = (int)qualityValue.Value,
                                x = oldOffset.X,
                                y = oldOffset.Y,
                            };

                            // A JPEG already at exactly this size keeps its file bytes, so Apply
                            // does not encode it again. Otherwise any earlier stored stream is
                            // dropped so it cannot outlive the new picture.
                            if (isJpg && imgSize == imageSize)
                            {
                                // File.ReadAllBytes reads the whole file, so the stream kept here
                                // does not hold the file open.
                                _applyImageStreamCache[trayImage] = new MemoryStream(File.ReadAllBytes(openFileDialog1.FileName));
                            }
                            else
                            {
                                _applyImageStreamCache.Remove(trayImage);
                            }

                            // The spin box range runs from the offset to its negation, with the
                            // value at the offset.
                            horizontalValue.Minimum = oldOffset.X;
                            horizontalValue.Maximum = oldOffset.X * -1;
                            horizontalValue.Value = oldOffset.X;

                            verticalValue.Minimum = oldOffset.Y;
                            verticalValue.Maximum = oldOffset.Y * -1;
                            verticalValue.Value = oldOffset.Y;
                        }
                    }
                }

                // LoadImage now finds the selected image in _applyImageCache and shows the
                // replacement with its stored settings.
                LoadImage();

                /* Refresh the images too */
                listThumbs.Invalidate();
                // Apply stays enabled until btnApply_Click runs and turns it off again.
                btnApply.Enabled = true;
            }
        }

        private void btnApplyToAllSizes_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps the reset button in step with the value, and stores the new quality in the
        /// selected image's settings when it has a replacement.
        /// </summary>
        private void qualityValue_ValueChanged(object sender, EventArgs e)
        {
            // The reset button is enabled only when the quality is away from the default 90.
            if (qualityValue.Value != 90)
            {
                if (!qualityResetBtn.Enabled) qualityResetBtn.Enabled = true;
            }
            else
            {
                if (qualityResetBtn.Enabled) qualityResetBtn.Enabled = false;
            }

            // An image without a replacement has no settings entry, so a change then stores
            // nothing. The next replacement takes whatever value the box shows at that time.
            if (selectedImage == null) return;
            ImageSettings settings;
            if (_applyImageSettings.TryGetValue(selectedImage, out settings))
            {
                // ImageSettings is a class, so this updates the stored entry directly.
                settings.quality = (int)qualityValue.Value;
            }
        }

        /// <summary>
        /// Setting the value fires ValueChanged, which turns this button off and updates the stored
        /// settings.
        /// </summary>
        private void qualityResetBtn_Click(object sender, EventArgs e)
        {
            qualityValue.Value = 90;
        }

        /// <summary>
        /// The timer is stopped first, so each Start leads to a single tick.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Stop();
            SetImageOffset();
        }

        private void SetImageOffset()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Saves the selected picture to a file the user picks. It suggests PNG or JPG depending on
        /// whether the stored mask has transparent pixels, then either saves a decoded image as PNG
        /// or decodes the stored file straight to the chosen path.
        /// </summary>
        private void btnExtractImage_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = StringsLocale.ImageExtractFilter;

            /* I need to find out if the image has Alpha mask or not, so we can choose
             * the default extension.
             */
            bool hasAlfa;
            // Both save paths below work from this stored file or from the image decoded from it.
            var filename = selectedImage.Filename;
            if (!selectedImage.IsBroken)
            {
                // Only .bpi files are decoded to look for transparent pixels. Other files and
                // broken images are assumed to need PNG.
                if (Path.GetExtension(filename).Equals(".bpi", StringComparison.OrdinalIgnoreCase))
                {
                    hasAlfa = ImageHasTransparentPixels(filename);
                }
                else
                {
                    hasAlfa = true;
                }
            }
            else hasAlfa = true;

            // PNG is suggested when transparency may be present, otherwise JPEG.
            if (hasAlfa)
            {
                // DefaultExt is added only when the user types a name with no extension; the
                // suggested name already carries one.
                saveFileDialog1.DefaultExt = "png";
                saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(filename) + ".png";
            }
            else
            {
                saveFileDialog1.DefaultExt = "jpg";
                saveFileDialog1.FileName = Path.GetFileNameWithoutExtension(filename) + ".jpg";
            }

            // Filter index 2 is treated as a non-PNG choice in the test below, even when the typed
            // name ends in .png.
            if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                Image image;
                _applyImageCache.TryGetValue(selectedImage, out image);
                // PNG export saves the loaded image with its mask. Otherwise the decoded file
                // bytes are written as they are.
                if (selectedImage.IsBroken ||
                    (hasAlfa &&
                        saveFileDialog1.FilterIndex != 2 &&
                            Path.GetExtension(saveFileDialog1.FileName).Equals(".png", StringComparison.OrdinalIgnoreCase)))
                {
                    // The PNG path uses the decoded picture from _imageCache, replacing whatever
                    // the lookup above returned.
                    _imageCache.TryGetValue(selectedImage, out image);
                    // Loaded from the file when the image was never read into the cache.
                    if (image == null)
                    {
                        image = Utility.LoadImageWithAlpha(filename);
                    }

                    image.Save(saveFileDialog1.FileName, ImageFormat.Png);
                }
                else
                {
                    // DecodeFile writes the stored file's decoded content to the chosen path
                    // without decoding it into an image and encoding it again.
                    Utility.DecodeFile(filename, saveFileDialog1.FileName);
                }
            }
        }

        /// <summary>
        /// Decodes a stored file into memory, takes out its embedded mask and scans the mask for a
        /// zero byte in the blue position, stopping at the first hit. Any failure, including a file
        /// with no mask, yields false, which makes the caller suggest JPG.
        /// </summary>
        private bool ImageHasTransparentPixels(string filename)
        {
            bool has = false;

            try
            {
                using (var file = SafeFileAccess.OpenRead(filename))
                using (var tempFile = new MemoryStream())
                {
                    // DecodeStream and ReadImageMask report success as a bool. A false from either
                    // leaves the result false.
                    if (Utility.DecodeStream(file, tempFile))
                    {
                        // Rewound so ReadImageMask reads the decoded bytes from the start.
                        tempFile.Position = 0;
                        byte[] buffer;
                        
                        if (Utility.ReadImageMask(tempFile, out buffer))
                        {
                            // The mask bytes are decoded by Bitmap as an image file; the using
                            // disposes it once the scan is done.
                            using (var img = new Bitmap(new MemoryStream(buffer)))
                            {
                                var rect = new Rectangle(0, 0, img.Width, img.Height);
                                // In 32bppArgb memory order the first byte of each pixel is blue.
                                // In the grey mask this equals the mask level, so zero marks a
                                // fully transparent pixel.
                                var bitmapData = img.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

                                for (int y = 0; y < rect.Height; y++)
                                {
                                    unsafe
                                    {
                                        // Each row starts at Scan0 plus y times Stride, with four
                                        // bytes per pixel along the row.
                                        byte* ptr = (byte*)bitmapData.Scan0 + y * bitmapData.Stride;
                                        for (int x = 0; x < rect.Width; x++)
                                        {
                                            int pixelIndex = 4 * x;
                                            if (ptr[pixelIndex] == 0)
                                            {
                                                has = true;
                                                break;
                                            }
                                        }

                                        // The inner break leaves only the pixel loop, so this
                                        // check also stops the row loop.
                                        if (has) break;
                                    }
                                }

                                // UnlockBits comes after the loops and before the Bitmap is
                                // disposed by its using.
                                img.UnlockBits(bitmapData);
                            }
                        }
                    }
                }
            }
            catch { }

            // False both when every mask byte is non-zero and when any step above failed.
            return has;
        }

        /// <summary>
        /// Writes every pending replacement to disk. For each dirty image of each dirty collection
        /// it encodes the replacement, copies the old file's header bytes into it, moves the old
        /// file to a .bak once, overwrites the file and restores its earlier write time. A failure
        /// on one image is counted and the loop goes on; afterwards the caches are cleared and any
        /// failure is reported.
        /// </summary>
        private void btnApply_Click(object sender, EventArgs e)
        {
            bool result = false;
            // Counts images whose save threw; the outer result flag covers failures outside the
            // per-image try.
            int erroCount = 0;

            try
            {
                foreach (var col in _dlg.Images)
                {
                    if (col.IsDirty)
                    {
                        foreach (var image in col.Images)
                        {
                            // Saves the edited image
                            try
                            {
                                /* Skip unchanged images */
                                if (!image.IsDirty) continue;

                                var filename = image.Filename;
                                // Characters 2 to 9 of the file name are parsed as hex. A shorter
                                // or non-hex name throws before anything is written, and that
                                // image is counted in erroCount.
                                var instance = UInt32.Parse(Path.GetFileNameWithoutExtension(filename)
                                    .Substring(2, 8), System.Globalization.NumberStyles.HexNumber);

                                // A fresh ImageUpdater per image; it holds no state, so this
                                // matches reusing one.
                                var imageUpdater = new ImageUpdater();

                                // Every dirty image gets an entry here in btnReplaceImage. A
                                // missing entry throws and is counted as an error.
                                Image newImage = _applyImageCache[image];
                                // Receives the 24-byte header followed by the wrapped body. The
                                // header is patched and the whole stream is copied to the file
                                // below.
                                Stream encoded = new MemoryStream();


                                #region Jpeg re-encoding

                                // Here's the quality setting
                                int quality = 90;
                                ImageSettings settings;
                                // The stored quality, set when the picture was opened or edited
                                // later, overrides the default 90.
                                if (_applyImageSettings.TryGetValue(image, out settings))
                                {
                                    quality = settings.quality;
                                }

                                Stream newImageSource;
                                // A stored stream holds the bytes of a JPEG that already had the
                                // thumbnail size. They are wrapped without re-encoding, so the
                                // quality value has no effect on them. The entry is removed once
                                // used.
                                if (_applyImageStreamCache.TryGetValue(image, out newImageSource))
                                {
                                    // This overload only adds the mask and wraps the stream.
                                    // newImage is used just for its size and its alpha channel.
                                    imageUpdater.EncodeImage(newImage, newImageSource, quality, encoded);
                                    _applyImageStreamCache.Remove(image);
                                }
                                else
                                {
                                    // Encodes the resized picture as JPEG at the stored quality,
                                    // then adds the mask and wraps the result, as EncodeImage does
                                    // when useGDI is false.
                                    imageUpdater.EncodeImage(newImage, quality, encoded, false);
                                }

                                encoded.Flush();
                                // Rewound so the header patch below can seek from a known place
                                // and the later copy starts at byte 0.
                                encoded.Seek(0, SeekOrigin.Begin);

                                #endregion

                                #region FileWriter

                                // Assigned on every path below before SetLastWriteTime reads it.
                                DateTime writeTime;

                                // Create/save backup
                                var backupFilename = filename + ".bak";
                                // The old header has to be read, and the write time taken, before
                                // the file is moved to the backup.
                                if (File.Exists(filename))
                                {
                                    // If the current file is shorter than 24 bytes, Read fills
                                    // less, and the unread part of oldHeader stays zero but is
                                    // still copied over.
                                    byte[] oldHeader = new byte[24];
                                    try
                                    {
                                        using (var curFile = SafeFileAccess.OpenRead(filename))
                                        {
                                            // Bytes 4 to 23 of the current file replace the same
                                            // bytes of the new header, so only the length field
                                            // comes from the new encoding. If the read fails, the
                                            // fixed header from EncodeImage stays.
                                            curFile.Read(oldHeader, 0, 24);

                                            encoded.Seek(4, SeekOrigin.Begin);
                                            encoded.Write(oldHeader, 4, 20);
                                        }
                                    }
                                    catch { }

                                    // Rewound after the patch, so CopyTo writes from the first
                                    // header byte.
                                    encoded.Seek(0, SeekOrigin.Begin);

                                    // If the write time cannot be read, the current time is used
                                    // instead.
                                    try { writeTime = File.GetLastWriteTime(filename); }
                                    catch { writeTime = DateTime.Now; }

                                    // Create the backup if it doesn't exist
                                    if (!File.Exists(backupFilename))
                                    {
                                        // An existing .bak is left alone, so repeated Applies keep
                                        // the oldest backup. In that case the file stays in place
                                        // and is overwritten below.
                                        File.Move(filename, backupFilename);
                                    }
                                }
                                else
                                {
                                    // With no current file, the backup's write time is reused, or
                                    // else the current time.
                                    if (File.Exists(backupFilename))
                                    {
                                        // The backup's time is used when it exists, so the
                                        // restored file keeps the old date.
                                        writeTime = File.GetLastWriteTime(backupFilename);
                                    }
                                    else
                                    {
                                        writeTime = DateTime.Now;
                                    }
                                }

                                // Write over the original
                                using (var stream = File.OpenWrite(filename))
                                {
                                    // After File.Move the path is gone and OpenWrite creates a new
                                    // file; otherwise it opens the existing one at offset 0.
                                    encoded.CopyTo(stream);
                                    stream.Flush();
                                    // File.OpenWrite does not truncate, so SetLength cuts off
                                    // whatever is left of a longer old file.
                                    stream.SetLength(encoded.Length);
                                    stream.Close();
                                }
                                // The encoded stream is closed once its bytes are in the file.
                                encoded.Close();

                                // The written file gets back its earlier write time, so the
                                // replacement does not look newer than the original.
                                File.SetLastWriteTime(filename, writeTime);

                                #endregion
                            }
                            catch
                            {
                                // Any exception for this image, whether from parsing the name,
                                // encoding or file access, is counted here, and the loop moves on
                                // to the next image.
                                erroCount++;
                            }

                            // Cleared even when saving failed, so a failed image is not retried by
                            // the next Apply.
                            image.IsDirty = false;
                        }

                        /* Mark the collection as non-dirty */
                        col.IsDirty = false;
                    }
                }

                // Reached only when the collection loop finishes. The outer catch handles failures
                // outside the per-image try, such as walking the collections.
                result = true;
            }
            catch
            {
                result = false;
            }

            // The replacements are dropped once written, and Apply stays off until another image
            // is opened.
            _applyImageCache.Clear();
            // The stream cache is emptied too, so no stored JPEG bytes are carried into a later
            // Apply.
            _applyImageStreamCache.Clear();
            // Apply stays disabled until btnReplaceImage_Click enables it again.
            btnApply.Enabled = false;

            // The edits are dropped above even when a write failed, so a failure is reported.
            if (!result || erroCount > 0)
            {
                // One message covers both a failure outside the loop and any count of failed
                // images.
                MessageBox.Show(this, "Oops! Some images were not saved.");
            }
        }

        /// <summary>
        /// Queues UpdateSelection 40 ms after a row change. It does nothing while OnLoad is filling
        /// the list.
        /// </summary>
        private void listThumbs_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_eventsDisabled)
            {
                return;
            }

            if (_eventDelayer == null)
            {
                _eventDelayer = new Sims4TrayImporter.Controls.EventDelayer();
            }

            _eventDelayer.Stop();
            // Uses the same delayer as the size buttons, so a selection change and a size change
            // close together cause one reload.
            _eventDelayer.DelayEvent(40, () =>
            {
                UpdateSelection();
            });
        }

        /// <summary>
        /// Reads the selected row and checked size button into _selectedIndex and
        /// _selectedSizeIndex, then calls LoadImage. On the way it switches between the two size
        /// layouts when the row's collection kind calls for it, and enables only the buttons whose
        /// size the collection has. With no selected row it does nothing and leaves the previous
        /// state.
        /// </summary>
        private void UpdateSelection()
        {
            // Nothing is updated while no row is selected.
            if (listThumbs.SelectedIndex != -1)
            {
                _selectedIndex = listThumbs.SelectedIndex;
                // A size missing here leaves its button disabled. A disabled button can still be
                // checked, and LoadImage then shows a blank for that size.
                this.supportedSizes = _dlg.Images[this._selectedIndex].Images.Select(k => k.Size).Distinct().ToArray();

                var oldSizeLayoutIndex = sizeLayoutIndex;
                // Households with an Index above zero use the second layout.
                if (_dlg.Images[_selectedIndex].Type == TrayImageCollectionType.Household &&
                    _dlg.Images[_selectedIndex].Index > 0)
                {
                    sizeLayoutIndex = 1;
                }
                else
                {
                    sizeLayoutIndex = 0;
                }

                // The panels are switched only when the layout changes, so an ordinary selection
                // does not relayout the header.
                if (oldSizeLayoutIndex != sizeLayoutIndex)
                {
                    // sizeControlArray is swapped only here, so it stays set for later rows that
                    // use the same layout.
                    sizeControlArray = sizeControlArrays[sizeLayoutIndex];
                    
                    // SuspendLayout and ResumeLayout wrap the visibility changes so the header is
                    // laid out once.
                    headerLayout.SuspendLayout();
                    for (int i = 0; i < sizeLayoutPanels.Length; i++)
                    {
                        sizeLayoutPanels[i].Visible = i == sizeLayoutIndex;
                    }
                    headerLayout.ResumeLayout();
                }

                int count = sizeControlArray.Length;
                for (int i = 0; i < count; i++)
                {
                    if (sizeControlArray[i] != null)
                    {
                        // Example: in the second layout position 3 tests 3|16 = 19, SimLarge; in
                        // the first layout position 3 tests 3, Large. Null slots of the second
                        // layout are skipped.
                        sizeControlArray[i].Enabled = this.supportedSizes.Contains((TrayImageSize)(sizeLayoutIndex == 1 ? i | 16 : i));
                    }
                }

                // Finds the checked button and skips the null slots. If none is checked,
                // _selectedSizeIndex becomes -1 and LoadImage turns extract off.
                var selected = sizeControlArray.FirstOrDefault(k => k?.Checked ?? false);
                int index = Array.IndexOf(sizeControlArray, selected);
                if (index != -1)
                {
                    // Buttons in the second layout map to 16 plus their position. Position 2 gives
                    // 18 (SimMedium) and position 3 gives 19 (SimLarge).
                    _selectedSizeIndex = sizeLayoutIndex == 1 ? index | 16 : index;
                }
                else _selectedSizeIndex = -1;

                // Runs whenever a row is selected, even if neither index changed, so a replacement
                // or a new cache entry shows up.
                LoadImage();
            }
        }

        /// <summary>
        /// Paints each row's thumbnail inside the item bounds inset by 3 pixels, scaled to cover
        /// that area with its aspect kept, centred, and clipped to it. Because it calls
        /// ReadTrayImage, drawing a row may read and cache that collection's first file.
        /// </summary>
        private void listThumbs_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            if (e.ItemIndex != -1)
            {
                var bounds = e.Bounds;
                // Inflate(-3, -3) shrinks each side by 3. Example: a 132 x 90 rectangle at 0,0
                // becomes 126 x 84 at 3,3.
                bounds.Inflate(-3, -3);

                // Each row shows its collection's first image, or that image's replacement if
                // there is one.
                var image = _dlg.Images[e.ItemIndex].Images.FirstOrDefault();
                if (image != null)
                {
                    Image draw;
                    // A pending replacement is drawn in place of the stored picture, so
                    // listThumbs.Invalidate after a replacement updates the row.
                    if (_applyImageCache.TryGetValue(image, out draw))
                    {
                        draw = _applyImageCache[image];
                    }
                    else
                    {
                        draw = ReadTrayImage(image);
                    }

                    if (draw != null)
                    {
                        var drawingSize = bounds.Size;
                        var oldSize = draw.Size;
                        // A very small row can leave a zero or negative size after the inset, and
                        // drawing is skipped then.
                        if (drawingSize.Width > 0 && drawingSize.Height > 0)
                        {
                            // UniformToFill scales until both sides cover the area; the part
                            // outside is cut off by the clip set below.
                            var newSize = ImageStretcher.CalcDrawingSize(
                                oldSize, drawingSize,
                                ImageStretchMode.UniformToFill,
                                ImageStretchDirection.Both);

                            // The offset is relative to the inset area, so it is moved by that
                            // area's location into control coordinates.
                            var offset = ImageStretcher.CalcDrawingOffset(newSize, drawingSize);
                            offset.Offset(bounds.Location);

                            var g = e.Graphics;
                            // The state is saved and restored because this Graphics belongs to the
                            // list view's own painting.
                            var graphicsState = g.Save();

                            g.CompositingQuality = CompositingQuality.HighQuality;
                            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                            g.SmoothingMode = SmoothingMode.HighQuality;
                            
                            // The previous clip is kept and put back after drawing, so later
                            // painting of this Graphics is not limited to this row.
                            var clip = g.Clip;
                            using (var region = new Region(bounds))
                            {
                                g.Clip = region;
                                using (var wrapMode = new ImageAttributes())
                                {
                                    // TileFlipXY stops bicubic sampling from blending transparent
                                    // pixels beyond the image edge into the border.
                                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                                    g.DrawImage(draw,
                                        new Rectangle(offset, newSize),
                                        0, 0, oldSize.Width, oldSize.Height,
                                        System.Drawing.GraphicsUnit.Pixel,
                                        wrapMode);
                                }
                                g.Clip = clip;
                            }

                            // Restores the quality settings saved above.
                            g.Restore(graphicsState);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the column from outgrowing the list when the list shrinks.
        /// </summary>
        private void listThumbs_SizeChanged(object sender, EventArgs e)
        {
            FixColumnWidth();
        }

        /// <summary>
        /// Subtracts the smaller value from the larger, so the unsigned result never wraps.
        /// </summary>
        private ulong MathDiff(ulong value, ulong other)
        {
            // Example: 3 and 10 give 7 in either order.
            if (value > other)
            {
                return value - other;
            }
            return other - value;
        }

        /// <summary>
        /// Shared by the size button and list handlers, and created on the first event that needs
        /// it.
        /// </summary>
        private Sims4TrayImporter.Controls.EventDelayer _eventDelayer;
        /// <summary>
        /// True only during OnLoad's setup, when both change handlers return at once.
        /// </summary>
        private bool _eventsDisabled;

        private void btnImportFromCache_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Called on OnShown and on every resize of the list, with the same width rule as the
        /// constructor.
        /// </summary>
        private void FixColumnWidth()
        {
            // Only shrinks the column; it never widens it.
            if (columnHeader1.Width >
                listThumbs.Width - SystemInformation.VerticalScrollBarWidth - 3)
            {
                columnHeader1.Width = listThumbs.Width - SystemInformation.VerticalScrollBarWidth - 3;
            }
        }

        #region Boring Designer Generated Code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Disposes the container that owns imageList1 and timer1 before the base Form disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. listThumbs is in Details view with a hidden header and a 1 x 90
        /// image list, which sets its row height. The offset boxes, Create Backups, the
        /// Apply-to-all row and Add Custom Images start disabled or hidden. qualityValue has a
        /// minimum of 80 and starts at 90, the same default the code restores.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnApply = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.footerLayout = new System.Windows.Forms.TableLayoutPanel();
            this.btnAddImages = new System.Windows.Forms.Button();
            this.checkCreateBackups = new System.Windows.Forms.CheckBox();
            this.btnExtractImage = new System.Windows.Forms.Button();
            this.lbState = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.splitContainerEx1 = new SeldaZa.Windows.Forms.SplitContainerEx();
            this.listThumbs = new SeldaZa.Windows.Forms.ListViewAeroNew();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.pictureViewer1 = new SeldaZa.Windows.Forms.PictureViewer();
            this.optionsLayout = new System.Windows.Forms.TableLayoutPanel();
            this.btnReplaceImage = new System.Windows.Forms.Button();
            this.verticalValue = new System.Windows.Forms.NumericUpDown();
            this.verticalLabel = new System.Windows.Forms.Label();
            this.horizontalValue = new System.Windows.Forms.NumericUpDown();
            this.horizontalLabel = new System.Windows.Forms.Label();
            this.qualityResetBtn = new System.Windows.Forms.Button();
            this.qualityValue = new System.Windows.Forms.NumericUpDown();
            this.qualityLabel = new System.Windows.Forms.Label();
            this.replaceLayout = new System.Windows.Forms.TableLayoutPanel();
            this.preserveCheck = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.btnApplyToAllSizes = new Button();
            this.autoApplyToAllSizes = new System.Windows.Forms.CheckBox();
            this.headerLayout = new System.Windows.Forms.TableLayoutPanel();
            this.imageSizeLayout1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbSize5 = new System.Windows.Forms.RadioButton();
            this.rbSize4 = new System.Windows.Forms.RadioButton();
            this.rbSize3 = new System.Windows.Forms.RadioButton();
            this.rbSize2 = new System.Windows.Forms.RadioButton();
            this.rbSize1 = new System.Windows.Forms.RadioButton();
            this.imageSizeLayout2 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbSize14 = new System.Windows.Forms.RadioButton();
            this.rbSize13 = new System.Windows.Forms.RadioButton();
            this.btnImportFromCache = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.lbReminder = new System.Windows.Forms.Label();
            this.footerLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEx1)).BeginInit();
            this.splitContainerEx1.Panel1.SuspendLayout();
            this.splitContainerEx1.Panel2.SuspendLayout();
            this.splitContainerEx1.SuspendLayout();
            this.optionsLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.verticalValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizontalValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualityValue)).BeginInit();
            this.replaceLayout.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.headerLayout.SuspendLayout();
            this.imageSizeLayout1.SuspendLayout();
            this.imageSizeLayout2.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 90);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnApply
            // 
            this.btnApply.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnApply.Enabled = false;
            this.btnApply.Location = new System.Drawing.Point(504, 8);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(75, 23);
            this.btnApply.TabIndex = 2;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(585, 8);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // footerLayout
            // 
            this.footerLayout.ColumnCount = 7;
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 158F));
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.footerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.footerLayout.Controls.Add(this.btnAddImages, 0, 0);
            this.footerLayout.Controls.Add(this.btnApply, 5, 0);
            this.footerLayout.Controls.Add(this.btnCancel, 6, 0);
            this.footerLayout.Controls.Add(this.checkCreateBackups, 2, 0);
            this.footerLayout.Controls.Add(this.btnExtractImage, 1, 0);
            this.footerLayout.Controls.Add(this.lbState, 4, 0);
            this.footerLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.footerLayout.Location = new System.Drawing.Point(0, 482);
            this.footerLayout.Name = "footerLayout";
            this.footerLayout.Padding = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.footerLayout.RowCount = 1;
            this.footerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.footerLayout.Size = new System.Drawing.Size(669, 40);
            this.footerLayout.TabIndex = 0;
            // 
            // btnAddImages
            // 
            this.btnAddImages.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.btnAddImages.Enabled = false;
            this.btnAddImages.Location = new System.Drawing.Point(9, 8);
            this.btnAddImages.Name = "btnAddImages";
            this.btnAddImages.Size = new System.Drawing.Size(152, 23);
            this.btnAddImages.TabIndex = 3;
            this.btnAddImages.Text = "Add Custom Images";
            this.btnAddImages.UseVisualStyleBackColor = true;
            this.btnAddImages.Visible = false;
            // 
            // checkCreateBackups
            // 
            this.checkCreateBackups.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.checkCreateBackups.AutoSize = true;
            this.checkCreateBackups.Checked = true;
            this.checkCreateBackups.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkCreateBackups.Enabled = false;
            this.checkCreateBackups.Location = new System.Drawing.Point(266, 11);
            this.checkCreateBackups.Margin = new System.Windows.Forms.Padding(9, 3, 3, 3);
            this.checkCreateBackups.Name = "checkCreateBackups";
            this.checkCreateBackups.Size = new System.Drawing.Size(102, 17);
            this.checkCreateBackups.TabIndex = 4;
            this.checkCreateBackups.Text = "Create Backups";
            this.checkCreateBackups.UseVisualStyleBackColor = true;
            // 
            // btnExtractImage
            // 
            this.btnExtractImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnExtractImage.AutoSize = true;
            this.btnExtractImage.Location = new System.Drawing.Point(167, 8);
            this.btnExtractImage.Name = "btnExtractImage";
            this.btnExtractImage.Size = new System.Drawing.Size(87, 23);
            this.btnExtractImage.TabIndex = 5;
            this.btnExtractImage.Text = "Extract Image";
            this.btnExtractImage.UseVisualStyleBackColor = true;
            this.btnExtractImage.Click += new System.EventHandler(this.btnExtractImage_Click);
            // 
            // lbState
            // 
            this.lbState.AutoSize = true;
            this.lbState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbState.Location = new System.Drawing.Point(374, 0);
            this.lbState.Name = "lbState";
            this.lbState.Size = new System.Drawing.Size(124, 40);
            this.lbState.TabIndex = 6;
            this.lbState.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // splitContainerEx1
            // 
            this.splitContainerEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerEx1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerEx1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerEx1.Name = "splitContainerEx1";
            // 
            // splitContainerEx1.Panel1
            // 
            this.splitContainerEx1.Panel1.Controls.Add(this.listThumbs);
            this.splitContainerEx1.Panel1.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            // 
            // splitContainerEx1.Panel2
            // 
            this.splitContainerEx1.Panel2.Controls.Add(this.pictureViewer1);
            this.splitContainerEx1.Panel2.Controls.Add(this.optionsLayout);
            this.splitContainerEx1.Panel2.Controls.Add(this.replaceLayout);
            this.splitContainerEx1.Panel2.Controls.Add(this.headerLayout);
            this.splitContainerEx1.Size = new System.Drawing.Size(669, 482);
            this.splitContainerEx1.SplitterColor = System.Drawing.Color.White;
            this.splitContainerEx1.SplitterDistance = 160;
            this.splitContainerEx1.TabIndex = 1;
            // 
            // listThumbs
            // 
            this.listThumbs.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listThumbs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listThumbs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listThumbs.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listThumbs.HideSelection = true;
            this.listThumbs.LabelWrap = false;
            this.listThumbs.Location = new System.Drawing.Point(8, 0);
            this.listThumbs.MultiSelect = false;
            this.listThumbs.Name = "listThumbs";
            this.listThumbs.Size = new System.Drawing.Size(152, 482);
            this.listThumbs.SmallImageList = this.imageList1;
            this.listThumbs.TabIndex = 0;
            this.listThumbs.View = System.Windows.Forms.View.Details;
            this.listThumbs.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listThumbs_DrawItem);
            this.listThumbs.SelectedIndexChanged += new System.EventHandler(this.listThumbs_SelectedIndexChanged);
            this.listThumbs.SizeChanged += new System.EventHandler(this.listThumbs_SizeChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 132;
            // 
            // pictureViewer1
            // 
            this.pictureViewer1.AllowMouseWheel = false;
            this.pictureViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureViewer1.Location = new System.Drawing.Point(0, 130);
            this.pictureViewer1.Name = "pictureViewer1";
            this.pictureViewer1.NoImageSize = new System.Drawing.Size(300, 200);
            this.pictureViewer1.Size = new System.Drawing.Size(505, 323);
            this.pictureViewer1.SizeModeOption = SeldaZa.Windows.Forms.PictureViewerSizeModeOption.ActualSize;
            // 
            // optionsLayout
            // 
            this.optionsLayout.ColumnCount = 11;
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.optionsLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.optionsLayout.Controls.Add(this.btnReplaceImage, 0, 0);
            this.optionsLayout.Controls.Add(this.verticalValue, 8, 0);
            this.optionsLayout.Controls.Add(this.verticalLabel, 7, 0);
            this.optionsLayout.Controls.Add(this.horizontalValue, 6, 0);
            this.optionsLayout.Controls.Add(this.horizontalLabel, 5, 0);
            this.optionsLayout.Controls.Add(this.qualityResetBtn, 3, 0);
            this.optionsLayout.Controls.Add(this.qualityValue, 2, 0);
            this.optionsLayout.Controls.Add(this.qualityLabel, 1, 0);
            this.optionsLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.optionsLayout.Location = new System.Drawing.Point(0, 102);
            this.optionsLayout.Name = "optionsLayout";
            this.optionsLayout.RowCount = 1;
            this.optionsLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.optionsLayout.Size = new System.Drawing.Size(505, 28);
            this.optionsLayout.TabIndex = 2;
            // 
            // btnReplaceImage
            // 
            this.btnReplaceImage.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnReplaceImage.Location = new System.Drawing.Point(3, 3);
            this.btnReplaceImage.Name = "btnReplaceImage";
            this.btnReplaceImage.Size = new System.Drawing.Size(100, 22);
            this.btnReplaceImage.TabIndex = 4;
            this.btnReplaceImage.Text = "Open Image";
            this.btnReplaceImage.UseVisualStyleBackColor = true;
            this.btnReplaceImage.Click += new System.EventHandler(this.btnReplaceImage_Click);
            // 
            // verticalValue
            // 
            this.verticalValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.verticalValue.Enabled = false;
            this.verticalValue.Location = new System.Drawing.Point(396, 4);
            this.verticalValue.Name = "verticalValue";
            this.verticalValue.Size = new System.Drawing.Size(60, 20);
            this.verticalValue.TabIndex = 6;
            // 
            // verticalLabel
            // 
            this.verticalLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.verticalLabel.AutoSize = true;
            this.verticalLabel.Enabled = false;
            this.verticalLabel.Location = new System.Drawing.Point(378, 7);
            this.verticalLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.verticalLabel.Name = "verticalLabel";
            this.verticalLabel.Size = new System.Drawing.Size(15, 13);
            this.verticalLabel.TabIndex = 5;
            this.verticalLabel.Text = "y:";
            // 
            // horizontalValue
            // 
            this.horizontalValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.horizontalValue.Enabled = false;
            this.horizontalValue.Location = new System.Drawing.Point(312, 4);
            this.horizontalValue.Name = "horizontalValue";
            this.horizontalValue.Size = new System.Drawing.Size(60, 20);
            this.horizontalValue.TabIndex = 4;
            // 
            // horizontalLabel
            // 
            this.horizontalLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.horizontalLabel.AutoSize = true;
            this.horizontalLabel.Enabled = false;
            this.horizontalLabel.Location = new System.Drawing.Point(294, 7);
            this.horizontalLabel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.horizontalLabel.Name = "horizontalLabel";
            this.horizontalLabel.Size = new System.Drawing.Size(15, 13);
            this.horizontalLabel.TabIndex = 3;
            this.horizontalLabel.Text = "x:";
            // 
            // qualityResetBtn
            // 
            this.qualityResetBtn.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.qualityResetBtn.Enabled = false;
            this.qualityResetBtn.Location = new System.Drawing.Point(207, 3);
            this.qualityResetBtn.Name = "qualityResetBtn";
            this.qualityResetBtn.Size = new System.Drawing.Size(51, 22);
            this.qualityResetBtn.TabIndex = 2;
            this.qualityResetBtn.Text = "Default";
            this.qualityResetBtn.UseVisualStyleBackColor = true;
            this.qualityResetBtn.Click += new System.EventHandler(this.qualityResetBtn_Click);
            // 
            // qualityValue
            // 
            this.qualityValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.qualityValue.Location = new System.Drawing.Point(154, 4);
            this.qualityValue.Minimum = new decimal(new int[] {
            80,
            0,
            0,
            0});
            this.qualityValue.Name = "qualityValue";
            this.qualityValue.Size = new System.Drawing.Size(47, 20);
            this.qualityValue.TabIndex = 1;
            this.qualityValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.qualityValue.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.qualityValue.ValueChanged += new System.EventHandler(this.qualityValue_ValueChanged);
            // 
            // qualityLabel
            // 
            this.qualityLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.qualityLabel.AutoSize = true;
            this.qualityLabel.Location = new System.Drawing.Point(109, 7);
            this.qualityLabel.Name = "qualityLabel";
            this.qualityLabel.Size = new System.Drawing.Size(39, 13);
            this.qualityLabel.TabIndex = 0;
            this.qualityLabel.Text = "Quality";
            // 
            // replaceLayout
            // 
            this.replaceLayout.AutoSize = true;
            this.replaceLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.replaceLayout.ColumnCount = 2;
            this.replaceLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.replaceLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.replaceLayout.Controls.Add(this.preserveCheck, 1, 0);
            this.replaceLayout.Controls.Add(this.flowLayoutPanel2, 0, 0);
            this.replaceLayout.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.replaceLayout.Location = new System.Drawing.Point(0, 453);
            this.replaceLayout.Name = "replaceLayout";
            this.replaceLayout.RowCount = 1;
            this.replaceLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.replaceLayout.Size = new System.Drawing.Size(505, 29);
            this.replaceLayout.TabIndex = 1;
            this.replaceLayout.Visible = false;
            // 
            // preserveCheck
            // 
            this.preserveCheck.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.preserveCheck.AutoSize = true;
            this.preserveCheck.Enabled = false;
            this.preserveCheck.Location = new System.Drawing.Point(398, 6);
            this.preserveCheck.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.preserveCheck.Name = "preserveCheck";
            this.preserveCheck.Size = new System.Drawing.Size(104, 17);
            this.preserveCheck.TabIndex = 7;
            this.preserveCheck.Text = "Preserve header";
            this.preserveCheck.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel2.Controls.Add(this.btnApplyToAllSizes);
            this.flowLayoutPanel2.Controls.Add(this.autoApplyToAllSizes);
            this.flowLayoutPanel2.Enabled = false;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(160, 29);
            this.flowLayoutPanel2.TabIndex = 5;
            // 
            // btnApplyToAllSizes
            // 
            this.btnApplyToAllSizes.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnApplyToAllSizes.AutoSize = true;
            this.btnApplyToAllSizes.Enabled = false;
            this.btnApplyToAllSizes.Location = new System.Drawing.Point(3, 3);
            this.btnApplyToAllSizes.Name = "btnApplyToAllSizes";
            this.btnApplyToAllSizes.Size = new System.Drawing.Size(100, 23);
            this.btnApplyToAllSizes.TabIndex = 0;
            this.btnApplyToAllSizes.Text = "Apply to All Sizes";
            this.btnApplyToAllSizes.UseVisualStyleBackColor = true;
            this.btnApplyToAllSizes.Click += new EventHandler(this.btnApplyToAllSizes_Click);
            // 
            // autoApplyToAllSizes
            // 
            this.autoApplyToAllSizes.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.autoApplyToAllSizes.AutoSize = true;
            this.autoApplyToAllSizes.Checked = true;
            this.autoApplyToAllSizes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.autoApplyToAllSizes.Enabled = false;
            this.autoApplyToAllSizes.Location = new System.Drawing.Point(109, 6);
            this.autoApplyToAllSizes.Name = "autoApplyToAllSizes";
            this.autoApplyToAllSizes.Size = new System.Drawing.Size(48, 17);
            this.autoApplyToAllSizes.TabIndex = 1;
            this.autoApplyToAllSizes.Text = "Auto";
            this.autoApplyToAllSizes.UseVisualStyleBackColor = true;
            // 
            // headerLayout
            // 
            this.headerLayout.AutoSize = true;
            this.headerLayout.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.headerLayout.ColumnCount = 3;
            this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.headerLayout.Controls.Add(this.imageSizeLayout1, 0, 0);
            this.headerLayout.Controls.Add(this.imageSizeLayout2, 1, 0);
            this.headerLayout.Controls.Add(this.btnImportFromCache, 2, 0);
            this.headerLayout.Dock = System.Windows.Forms.DockStyle.Top;
            this.headerLayout.Location = new System.Drawing.Point(0, 0);
            this.headerLayout.Name = "headerLayout";
            this.headerLayout.RowCount = 1;
            this.headerLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.headerLayout.Size = new System.Drawing.Size(505, 102);
            this.headerLayout.TabIndex = 0;
            // 
            // imageSizeLayout1
            // 
            this.imageSizeLayout1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.imageSizeLayout1.AutoSize = true;
            this.imageSizeLayout1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.imageSizeLayout1.Controls.Add(this.rbSize5);
            this.imageSizeLayout1.Controls.Add(this.rbSize4);
            this.imageSizeLayout1.Controls.Add(this.rbSize3);
            this.imageSizeLayout1.Controls.Add(this.rbSize2);
            this.imageSizeLayout1.Controls.Add(this.rbSize1);
            this.imageSizeLayout1.Location = new System.Drawing.Point(0, 25);
            this.imageSizeLayout1.Margin = new System.Windows.Forms.Padding(0);
            this.imageSizeLayout1.Name = "imageSizeLayout1";
            this.imageSizeLayout1.Size = new System.Drawing.Size(342, 51);
            this.imageSizeLayout1.TabIndex = 0;
            // 
            // rbSize5
            // 
            this.rbSize5.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSize5.AutoSize = true;
            this.rbSize5.BackColor = System.Drawing.Color.White;
            this.rbSize5.Enabled = false;
            this.rbSize5.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.rbSize5.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.rbSize5.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightGray;
            this.rbSize5.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.rbSize5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSize5.ForeColor = System.Drawing.Color.DarkGray;
            this.rbSize5.Location = new System.Drawing.Point(3, 8);
            this.rbSize5.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rbSize5.Name = "rbSize5";
            this.rbSize5.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.rbSize5.Size = new System.Drawing.Size(72, 35);
            this.rbSize5.TabIndex = 4;
            this.rbSize5.Tag = "*";
            this.rbSize5.Text = "1000 x 667";
            this.rbSize5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbSize5.UseVisualStyleBackColor = false;
            this.rbSize5.CheckedChanged += new System.EventHandler(this.rbSizes_CheckedChanged);
            this.rbSize5.EnabledChanged += new System.EventHandler(this.rbSizes_EnabledChanged);
            // 
            // rbSize4
            // 
            this.rbSize4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbSize4.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSize4.AutoSize = true;
            this.rbSize4.BackColor = System.Drawing.Color.White;
            this.rbSize4.Checked = true;
            this.rbSize4.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.rbSize4.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.rbSize4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightGray;
            this.rbSize4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.rbSize4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSize4.Location = new System.Drawing.Point(81, 8);
            this.rbSize4.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rbSize4.Name = "rbSize4";
            this.rbSize4.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.rbSize4.Size = new System.Drawing.Size(66, 35);
            this.rbSize4.TabIndex = 3;
            this.rbSize4.TabStop = true;
            this.rbSize4.Text = "591 x 394";
            this.rbSize4.UseVisualStyleBackColor = false;
            this.rbSize4.CheckedChanged += new System.EventHandler(this.rbSizes_CheckedChanged);
            this.rbSize4.EnabledChanged += new System.EventHandler(this.rbSizes_EnabledChanged);
            // 
            // rbSize3
            // 
            this.rbSize3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbSize3.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSize3.AutoSize = true;
            this.rbSize3.BackColor = System.Drawing.Color.White;
            this.rbSize3.FlatAppearance.BorderColor = System.Drawing.Color.Silver;
            this.rbSize3.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.rbSize3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightGray;
            this.rbSize3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.rbSize3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSize3.Location = new System.Drawing.Point(153, 8);
            this.rbSize3.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rbSize3.Name = "rbSize3";
            this.rbSize3.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.rbSize3.Size = new System.Drawing.Size(66, 35);
            this.rbSize3.TabIndex = 2;
            this.rbSize3.Tag = "*";
            this.rbSize3.Text = "300 x 200";
            this.rbSize3.UseVisualStyleBackColor = false;
            this.rbSize3.CheckedChanged += new System.EventHandler(this.rbSizes_CheckedChanged);
            this.rbSize3.EnabledChanged += new System.EventHandler(this.rbSizes_EnabledChanged);
            // 
            // rbSize2
            // 
            this.rbSize2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbSize2.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSize2.AutoSize = true;
            this.rbSize2.BackColor = System.Drawing.Color.White;
            this.rbSize2.Enabled = false;
            this.rbSize2.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.rbSize2.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.rbSize2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightGray;
            this.rbSize2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.rbSize2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSize2.ForeColor = System.Drawing.Color.DarkGray;
            this.rbSize2.Location = new System.Drawing.Point(225, 8);
            this.rbSize2.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rbSize2.Name = "rbSize2";
            this.rbSize2.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.rbSize2.Size = new System.Drawing.Size(54, 35);
            this.rbSize2.TabIndex = 1;
            this.rbSize2.Tag = "*";
            this.rbSize2.Text = "90 x 60";
            this.rbSize2.UseVisualStyleBackColor = false;
            this.rbSize2.CheckedChanged += new System.EventHandler(this.rbSizes_CheckedChanged);
            this.rbSize2.EnabledChanged += new System.EventHandler(this.rbSizes_EnabledChanged);
            // 
            // rbSize1
            // 
            this.rbSize1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.rbSize1.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSize1.AutoSize = true;
            this.rbSize1.BackColor = System.Drawing.Color.White;
            this.rbSize1.Enabled = false;
            this.rbSize1.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.rbSize1.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.rbSize1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightGray;
            this.rbSize1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.rbSize1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSize1.ForeColor = System.Drawing.Color.DarkGray;
            this.rbSize1.Location = new System.Drawing.Point(285, 8);
            this.rbSize1.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rbSize1.Name = "rbSize1";
            this.rbSize1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.rbSize1.Size = new System.Drawing.Size(54, 35);
            this.rbSize1.TabIndex = 0;
            this.rbSize1.Tag = "*";
            this.rbSize1.Text = "32 x 32";
            this.rbSize1.UseVisualStyleBackColor = false;
            this.rbSize1.CheckedChanged += new System.EventHandler(this.rbSizes_CheckedChanged);
            this.rbSize1.EnabledChanged += new System.EventHandler(this.rbSizes_EnabledChanged);
            // 
            // imageSizeLayout2
            // 
            this.imageSizeLayout2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.imageSizeLayout2.AutoSize = true;
            this.imageSizeLayout2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.imageSizeLayout2.Controls.Add(this.rbSize14);
            this.imageSizeLayout2.Controls.Add(this.rbSize13);
            this.imageSizeLayout2.Location = new System.Drawing.Point(342, 0);
            this.imageSizeLayout2.Margin = new System.Windows.Forms.Padding(0);
            this.imageSizeLayout2.Name = "imageSizeLayout2";
            this.imageSizeLayout2.Size = new System.Drawing.Size(72, 102);
            this.imageSizeLayout2.TabIndex = 1;
            this.imageSizeLayout2.Visible = false;
            // 
            // rbSize14
            // 
            this.rbSize14.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSize14.AutoSize = true;
            this.rbSize14.BackColor = System.Drawing.Color.White;
            this.rbSize14.Checked = true;
            this.rbSize14.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.rbSize14.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.rbSize14.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightGray;
            this.rbSize14.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.rbSize14.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSize14.Location = new System.Drawing.Point(3, 8);
            this.rbSize14.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rbSize14.Name = "rbSize14";
            this.rbSize14.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.rbSize14.Size = new System.Drawing.Size(66, 35);
            this.rbSize14.TabIndex = 0;
            this.rbSize14.TabStop = true;
            this.rbSize14.Tag = "";
            this.rbSize14.Text = "640 x 640";
            this.rbSize14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbSize14.UseVisualStyleBackColor = false;
            this.rbSize14.CheckedChanged += new System.EventHandler(this.rbSizes_CheckedChanged);
            this.rbSize14.EnabledChanged += new System.EventHandler(this.rbSizes_EnabledChanged);
            // 
            // rbSize13
            // 
            this.rbSize13.Appearance = System.Windows.Forms.Appearance.Button;
            this.rbSize13.AutoSize = true;
            this.rbSize13.BackColor = System.Drawing.Color.White;
            this.rbSize13.Enabled = false;
            this.rbSize13.FlatAppearance.BorderColor = System.Drawing.Color.Gainsboro;
            this.rbSize13.FlatAppearance.CheckedBackColor = System.Drawing.Color.WhiteSmoke;
            this.rbSize13.FlatAppearance.MouseDownBackColor = System.Drawing.Color.LightGray;
            this.rbSize13.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Gainsboro;
            this.rbSize13.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.rbSize13.ForeColor = System.Drawing.Color.DarkGray;
            this.rbSize13.Location = new System.Drawing.Point(3, 59);
            this.rbSize13.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.rbSize13.Name = "rbSize13";
            this.rbSize13.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.rbSize13.Size = new System.Drawing.Size(66, 35);
            this.rbSize13.TabIndex = 1;
            this.rbSize13.Tag = "*";
            this.rbSize13.Text = "256 x 256";
            this.rbSize13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.rbSize13.UseVisualStyleBackColor = false;
            this.rbSize13.CheckedChanged += new System.EventHandler(this.rbSizes_CheckedChanged);
            this.rbSize13.EnabledChanged += new System.EventHandler(this.rbSizes_EnabledChanged);
            // 
            // btnImportFromCache
            // 
            this.btnImportFromCache.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnImportFromCache.Location = new System.Drawing.Point(422, 33);
            this.btnImportFromCache.Name = "btnImportFromCache";
            this.btnImportFromCache.Size = new System.Drawing.Size(80, 35);
            this.btnImportFromCache.TabIndex = 2;
            this.btnImportFromCache.Text = "Import from game";
            this.btnImportFromCache.UseVisualStyleBackColor = true;
            this.btnImportFromCache.Visible = false;
            this.btnImportFromCache.Click += new System.EventHandler(this.btnImportFromCache_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // lbReminder
            // 
            this.lbReminder.AutoSize = true;
            this.lbReminder.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lbReminder.Location = new System.Drawing.Point(0, 522);
            this.lbReminder.Name = "lbReminder";
            this.lbReminder.Padding = new System.Windows.Forms.Padding(8);
            this.lbReminder.Size = new System.Drawing.Size(543, 29);
            this.lbReminder.TabIndex = 2;
            this.lbReminder.Text = "Reminder: If you share this content on the Gallery after editing the images, it wi" +
    "ll be marked as Custom Content.";
            // 
            // AddImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(669, 551);
            this.Controls.Add(this.splitContainerEx1);
            this.Controls.Add(this.footerLayout);
            this.Controls.Add(this.lbReminder);
            this.MinimumSize = new System.Drawing.Size(650, 500);
            this.Name = "AddImageForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Replace Images";
            this.footerLayout.ResumeLayout(false);
            this.footerLayout.PerformLayout();
            this.splitContainerEx1.Panel1.ResumeLayout(false);
            this.splitContainerEx1.Panel2.ResumeLayout(false);
            this.splitContainerEx1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerEx1)).EndInit();
            this.splitContainerEx1.ResumeLayout(false);
            this.optionsLayout.ResumeLayout(false);
            this.optionsLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.verticalValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.horizontalValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.qualityValue)).EndInit();
            this.replaceLayout.ResumeLayout(false);
            this.replaceLayout.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.headerLayout.ResumeLayout(false);
            this.headerLayout.PerformLayout();
            this.imageSizeLayout1.ResumeLayout(false);
            this.imageSizeLayout1.PerformLayout();
            this.imageSizeLayout2.ResumeLayout(false);
            this.imageSizeLayout2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private SeldaZa.Windows.Forms.SplitContainerEx splitContainerEx1;
        /// <summary>
        /// Rows are the collections in _dlg.Images order, and each row is painted by
        /// listThumbs_DrawItem.
        /// </summary>
        private SeldaZa.Windows.Forms.ListViewAeroNew listThumbs;
        /// <summary>
        /// Shows the current picture at actual size, with the mouse wheel turned off.
        /// </summary>
        private SeldaZa.Windows.Forms.PictureViewer pictureViewer1;
        /// <summary>
        /// Range 80 to 100, starting at 90. Its value goes into each new replacement's settings.
        /// </summary>
        private NumericUpDown qualityValue;
        private Button qualityResetBtn;
        private CheckBox preserveCheck;
        private Button btnApply;
        private Button btnCancel;
        private TableLayoutPanel footerLayout;
        private Label qualityLabel;
        private TableLayoutPanel optionsLayout;
        /// <summary>
        /// Disabled; LoadImage and btnReplaceImage_Click set its range and value to show the stored
        /// offset.
        /// </summary>
        private NumericUpDown horizontalValue;
        private NumericUpDown verticalValue;
        private Label verticalLabel;
        private Label horizontalLabel;
        private Button btnAddImages;
        private TableLayoutPanel headerLayout;
        private Button btnApplyToAllSizes;
        private CheckBox autoApplyToAllSizes;
        private RadioButton rbSize1;
        private RadioButton rbSize2;
        private RadioButton rbSize3;
        private RadioButton rbSize4;
        private RadioButton rbSize5;
        private FlowLayoutPanel imageSizeLayout1;
        private Button btnReplaceImage;
        private FlowLayoutPanel flowLayoutPanel2;
        private TableLayoutPanel replaceLayout;
        private CheckBox checkCreateBackups;
        private OpenFileDialog openFileDialog1;
        private ImageList imageList1;
        private ColumnHeader columnHeader1;
        private FlowLayoutPanel imageSizeLayout2;
        private RadioButton rbSize14;
        private RadioButton rbSize13;
        private Button btnExtractImage;
        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Fires every 50 ms once started; its tick stops it again.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private Button btnImportFromCache;
        private Label lbState;
        private Label lbReminder;

        #endregion

        #region Update

        /// <summary>
        /// Updates an <see cref="Image"/> based on <see cref="ThumbnailImageSize"/>.
        /// </summary>
        private class ImageUpdater
        {
            /// <summary>
            /// Represents the thumbnail image size type.
            /// </summary>
            public enum ThumbnailImageSize
            {
                /// <summary>
                /// These values must match TrayImageSize, because the form casts directly between
                /// the two enums.
                /// </summary>
                Mini = 0, Small, Medium, Large, Big,
                /// <summary>
                /// 18 is 2|16 and 19 is 3|16, which is how UpdateSelection derives them from
                /// positions 2 and 3 of the second button row.
                /// </summary>
                SimMedium = 18, SimLarge,
            }

            /// <summary>
            /// Returns the size that covers the target thumbnail with the aspect kept, or
            /// Size.Empty when the image already matches.
            /// </summary>
            public Size GetNewSize(Image image, ThumbnailImageSize imageSize)
            {
                var oldSize = image.Size;
                var size = GetThumbnailImageSize(imageSize);

                if (oldSize != size && size.Width > 0 && size.Height > 0)
                {
                    return ImageStretcher.CalcDrawingSize(oldSize, size,
                        ImageStretchMode.UniformToFill, ImageStretchDirection.Both);
                }
                // Empty when no scaling is needed or the target size is invalid.
                return Size.Empty;
            }

            /// <summary>
            /// Uses the same scaling as GetNewSize and returns where the scaled picture's corner
            /// goes so that it is centred on the target. btnReplaceImage_Click stores this as the x
            /// and y settings.
            /// </summary>
            public Point GetNewOffset(Image image, ThumbnailImageSize imageSize)
            {
                var oldSize = image.Size;
                var size = GetThumbnailImageSize(imageSize);

                if (oldSize != size && size.Width > 0 && size.Height > 0)
                {
                    var newSize = ImageStretcher.CalcDrawingSize(oldSize, size,
                        ImageStretchMode.UniformToFill, ImageStretchDirection.Both);

                    return ImageStretcher.CalcDrawingOffset(newSize, size);
                }

                return Point.Empty;
            }

            /// <summary>
            /// Resolves the enum to pixels and passes them to the overload below.
            /// </summary>
            public Image AdjustImage(Image image, ThumbnailImageSize imageSize)
            {
                return AdjustImage(image, GetThumbnailImageSize(imageSize));
            }

            /// <summary>
            /// Draws the image at its covering size onto a new transparent bitmap of exactly the
            /// target size, so anything outside is cut off.
            /// </summary>
            private Image AdjustImage(Image image, Size constrainSize)
            {
                var oldSize = image.Size;
                var size = constrainSize;

                if (oldSize != size && size.Width > 0 && size.Height > 0)
                {
                    var newSize = ImageStretcher.CalcDrawingSize(
                        oldSize, size,
                        ImageStretchMode.UniformToFill,
                        ImageStretchDirection.Both);

                    var offset = ImageStretcher.CalcDrawingOffset(newSize, size);

                    // Premultiplied ARGB keeps the alpha channel, which ExtractMaskFromImage later
                    // reads from this bitmap.
                    var result = new Bitmap(size.Width, size.Height,
                        PixelFormat.Format32bppPArgb);

                    using (var g = Graphics.FromImage(result))
                    {
                        var graphicsState = g.Save();

                        g.CompositingQuality = CompositingQuality.HighQuality;
                        g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        g.SmoothingMode = SmoothingMode.HighQuality;
                        using (var wrapMode = new ImageAttributes())
                        {
                            // Same edge handling as in the list drawing, so the resized thumbnail
                            // has no faded border.
                            wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                            g.DrawImage(image,
                                new Rectangle(offset, newSize),
                                0, 0, oldSize.Width, oldSize.Height,
                                GraphicsUnit.Pixel,
                                wrapMode);
                        }
                    }

                    // The caller owns the new bitmap.
                    return result;
                }

                // Returns the same instance when the image already has the target size, so callers
                // can get back their own image rather than a copy.
                return image;
            }

            /// <summary>
            /// 
            /// </summary>
            /// <param name="image">Image to encode</param>
            /// <param name="quality">Image quality, JPG!</param>
            /// <param name="output"></param>
            public void EncodeImage(Image image, int quality, Stream output,
                bool useGDI = false)
            {
                // resize holds the plain JPEG bytes and is disposed only after the overload below
                // has copied them into output.
                using (MemoryStream resize = new MemoryStream())
                {
                    // The default path uses ImageTools.SaveJpegImage. useGDI picks the GDI+ JPEG
                    // encoder with the given quality instead.
                    if (useGDI)
                    {
                        // This lookup by ImageFormat goes through the Guid overload of
                        // GetEncoderInfo.
                        var imageCodecInfo = GetEncoderInfo(System.Drawing.Imaging.ImageFormat.Jpeg);
                        var encoderParameters = new EncoderParameters(1)
                        {
                            Param = new EncoderParameter[]
                            {
                                new EncoderParameter(Encoder.Quality, (long)quality),
                            }
                        };
                        image.Save(resize, imageCodecInfo, encoderParameters);
                    }
                    else
                    {
                        Sims4TrayImporter.Imaging.ImageTools.SaveJpegImage(image, resize, quality);
                    }

                    resize.Flush();
                    // Rewound so the parser in the overload starts at the first byte.
                    resize.Seek(0, SeekOrigin.Begin);

                    // The JPEG is then given its mask segment and wrapped by the other overload.
                    EncodeImage(image, resize, quality, output);
                }
            }

            /// <summary>
            /// Turns a JPEG stream into the stored format. It makes sure a mask segment is present,
            /// writes the 24-byte header with the body length, then writes the JPEG through
            /// Utility.EncodeStream, adding eight zero bytes when the end marker is missing.
            /// </summary>
            public void EncodeImage(Image image, Stream imStream, int quality, Stream output)
            {
                bool has = false;

                try
                {
                    // 0xE0FF is the APP0 marker FF E0 read little-endian. An APP0 whose data
                    // starts with "ALFA" means a mask is already embedded, and then the stream is
                    // written as it is. Any parse error counts as no mask.
                    var pointers = new JpegParser(imStream, true).Chunks
                        .Where(k => (int)k.Type == 0xE0FF);

                    if (pointers != null)
                    {
                        var alfaType = new byte[4];
                        foreach (var ch in pointers)
                        {
                            var pData = ch as JpegParser.ChunkPointer;
                            
                            // The read position is moved to each segment's offset before its first
                            // four bytes are checked.
                            imStream.Seek(pData.Offset, SeekOrigin.Begin);
                            
                            if (pData.Length > 0 && imStream.Read(alfaType, 0, 4) == 4
                                && System.Text.Encoding.ASCII.GetString(alfaType, 0, 4) == "ALFA")
                            {
                                has = true;
                                break;
                            }
                        }
                    }
                }
                catch { }

                Stream stream;
                // When no mask is embedded, one is added. It comes from the image's alpha channel
                // when the image has one; otherwise it is a fully set mask.
                if (!has)
                {
                    // Rewound because the parser above moved the position.
                    imStream.Position = 0;
                    var size = image.Size;

                    // IsAlphaImage decides between a mask built from the alpha channel and an
                    // all-set mask.
                    if (SeldaZa.Drawing.ImageTools.IsAlphaImage(image))
                    {
                        if (!has)
                            stream = InsertAlfaMask(imStream, size.Width, size.Height, image);
                        else
                            stream = imStream;
                    }
                    else
                    {
                        stream = InsertAlfaMaskEmpty(imStream, size.Width, size.Height);
                    }
                }
                else
                {
                    stream = imStream;
                }

                // Header of 24 bytes written before the CryptoStream body. Only the first four
                // bytes are set here, to the body length. The rest stays as given. btnApply later
                // copies bytes 4 to 23 of the file being replaced over this, so only the length is
                // sure to come from this encoding.
                var header = new byte[]
                {
                    0x00, 0x00, 0x00, 0x00,
                    0x00, 0x00, 0x00, 0x00,
                    0x8E, 0xFC, 0x24, 0x48,
                    0x9B, 0x78, 0x0E, 0x3C,
                    0x01, 0x00, 0x00, 0x00,
                    0x00, 0x00, 0x00, 0x00,
                };

                /* We need to check if the image we're trying to adjust
                 * already ends with the JPEG end marker
                 */
                var hasFooter = false;

                try
                {
                    stream.Seek(-2, SeekOrigin.End);

                    var buffer = new byte[2];
                    stream.Read(buffer, 0, 2);

                    // Read little-endian, the JPEG end marker bytes FF D9 give 0xD9FF. A stream
                    // shorter than two bytes makes the seek throw, which leaves hasFooter false.
                    hasFooter = BitConverter.ToUInt16(buffer, 0) == 0xD9FF;
                }
                catch { }

                // Rewound so the copy below covers the whole JPEG.
                stream.Seek(0, SeekOrigin.Begin);

                if (!hasFooter)
                {
                    // Without an end marker, eight zero bytes are appended after the image, so the
                    // stored length counts them too. Example: a 5000-byte stream without the
                    // marker stores 5008, written as bytes 90 13 00 00.
                    BitConverter.GetBytes((uint)stream.Length + 8).CopyTo(header, 0);
                }
                else
                {
                    // Example: a 5000-byte stream that ends in FF D9 stores 5000, written as bytes
                    // 88 13 00 00.
                    BitConverter.GetBytes((uint)stream.Length).CopyTo(header, 0);
                }

                // The header is written to output directly, ahead of the wrapped body.
                output.Write(header, 0, header.Length);

                // The wrapper is a CryptoStream over output, so every write to it passes through
                // its transform before reaching output.
                var cStream = Utility.EncodeStream(output) as CryptoStream;

                stream.CopyTo(cStream);

                if (!hasFooter)
                {
                    // These eight zero bytes match the +8 already added to the stored length.
                    cStream.Write(new byte[8], 0, 8);
                }

                // FlushFinalBlock writes the last, padded block. Without it the tail of the image
                // stays in the CryptoStream buffer.
                if (cStream != null && !cStream.HasFlushedFinalBlock)
                    cStream.FlushFinalBlock();
            }

            /// <summary>
            /// Copies a JPEG and inserts, right after its first APP0 segment, a second APP0 that
            /// holds the identifier, the mask length and a 1-bit all-set mask stored as PNG. A JPEG
            /// whose second marker is not APP0 is returned unchanged.
            /// </summary>
            private Stream InsertAlfaMaskEmpty(Stream stream, int width, int height)
            {
                // The capacity is only a starting size; the stream grows for the added segment.
                var resultImage = new MemoryStream((int)stream.Length);
                var buffer = new byte[4];

                // The reads assume the stream is at position 0, which the caller sets before
                // calling.
                stream.Read(buffer, 0, 2);
                if (buffer[0] == 0xFF && buffer[1] == 0xD8 /*JPEG IO*/)
                {
                    stream.Read(buffer, 0, 2);
                    // When the second marker is not APP0, the stream goes back untouched at
                    // position 4, and EncodeImage rewinds it before copying.
                    if (buffer[0] == 0xFF && buffer[1] == 0xE0 /*First APP0*/)
                    {
                        stream.Read(buffer, 2, 2);
                        // The APP0 length is big-endian and counts its own two bytes, so
                        // subtracting two skips just the segment data. Example: length bytes 00 10
                        // give 16, so 14 bytes are skipped.
                        var apn0Size = ((buffer[2] << 8) | (buffer[3])) - 2;

                        stream.Seek(apn0Size, SeekOrigin.Current);
                    }
                    else return stream;

                    // Everything up to the end of the first APP0 (the SOI marker plus that
                    // segment) is copied unchanged. The mask segment goes straight after it.
                    var headerLength = (int)stream.Position;
                    buffer = new byte[headerLength];
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.Read(buffer, 0, headerLength);
                    resultImage.Write(buffer, 0, headerLength);

                    // The mask has the JPEG's pixel size, taken from the image passed to
                    // EncodeImage.
                    var alfaMaskStream = CreateAlfaMaskEmpty(width, height);
                    using (var alfaStream = new MemoryStream())
                    {

#pragma warning disable CA1416 // Validate platform compatibility
                        var imageCodecInfo = GetEncoderInfo(System.Drawing.Imaging.ImageFormat.Png);
                        var encoder = new Encoder(System.Drawing.Imaging.ImageFormat.Png.Guid);
                        // Requests colour depth 8 and LZW compression from the PNG encoder.
                        var encParameters = new EncoderParameters(2);
                        encParameters.Param[0] = new EncoderParameter(Encoder.ColorDepth, (byte)8L);
                        encParameters.Param[1] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionLZW);

                        alfaMaskStream.Save(alfaStream, imageCodecInfo, encParameters);
#pragma warning restore CA1416 // Validate platform compatibility

                        alfaStream.Flush();
                        alfaStream.Seek(0, SeekOrigin.Begin);

                        // The PNG size goes into both length fields below.
                        var alfaLength = (int)alfaStream.Length;

                        // FF E0 starts the new APP0 segment.
                        resultImage.Write(new byte[] { 0xFF, 0xE0 }, 0, 0x02);
                        // The segment length covers its own two length bytes, the four "ALFA"
                        // bytes and the four-byte mask length, hence the +10. It is written
                        // big-endian. Example: a 1000-byte PNG gives 1010, written as 03 F2. The
                        // field is 16 bits, so the PNG has to stay under 65526 bytes to fit.
                        buffer = BitConverter.GetBytes((ushort)(alfaLength + 10));
                        resultImage.WriteByte(buffer[1]);
                        resultImage.WriteByte(buffer[0]);
                        resultImage.Write(new byte[]
                        {
                            0x41, 0x4C, 0x46, 0x41
                        }, 0, 0x04);
                        // The mask length follows "ALFA" as a big-endian 32-bit count. It is
                        // written byte by byte so the order does not depend on BitConverter's.
                        buffer = BitConverter.GetBytes(alfaLength);
                        resultImage.WriteByte(buffer[3]);
                        resultImage.WriteByte(buffer[2]);
                        resultImage.WriteByte(buffer[1]);
                        resultImage.WriteByte(buffer[0]);

                        // The PNG bytes follow directly and complete the segment.
                        alfaStream.CopyTo(resultImage);
                    }

                    // The rest of the original JPEG follows the mask segment, starting where the
                    // header copy stopped.
                    stream.CopyTo(resultImage);

                    resultImage.Flush();
                    // Rewound so EncodeImage can check the end marker and copy from the start.
                    resultImage.Seek(0, SeekOrigin.Begin);

                    return resultImage;
                }

                // Only streams that start with the SOI marker FF D8 are accepted.
                throw new InvalidDataException("Stream is not a JPEG image!");
            }

            /// <summary>
            /// Does the same insertion as InsertAlfaMaskEmpty, but the PNG holds a grey mask built
            /// from the image's alpha channel. It falls back to the all-set mask only when
            /// ExtractMaskFromImage reports failure.
            /// </summary>
            private Stream InsertAlfaMask(Stream stream, int width, int height, Image imageMask)
            {
                if (ExtractMaskFromImage(imageMask, out var maskImage))
                {
                    var resultImage = new MemoryStream((int)stream.Length);
                    var buffer = new byte[4];

                    stream.Read(buffer, 0, 2);
                    if (buffer[0] == 0xFF && buffer[1] == 0xD8 /*JPEG IO*/)
                    {
                        stream.Read(buffer, 0, 2);
                        if (buffer[0] == 0xFF && buffer[1] == 0xE0 /*First APP0*/)
                        {
                            stream.Read(buffer, 2, 2);
                            // The same length rule applies: the big-endian value minus its own two
                            // bytes.
                            var apn0Size = ((buffer[2] << 8) | (buffer[3])) - 2;

                            stream.Seek(apn0Size, SeekOrigin.Current);
                        }
                        else return stream;

                        // SOI plus the first APP0 end here; this prefix is copied unchanged before
                        // the mask segment.
                        var headerLength = (int)stream.Position;
                        buffer = new byte[headerLength];
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.Read(buffer, 0, headerLength);
                        resultImage.Write(buffer, 0, headerLength);

                        using (var alfaStream = new MemoryStream())
                        {
                            var imageCodecInfo = GetEncoderInfo(System.Drawing.Imaging.ImageFormat.Png);
                            var encParameters = new EncoderParameters(2);
                            encParameters.Param[0] = new EncoderParameter(Encoder.ColorDepth, (byte)8L);
                            encParameters.Param[1] = new EncoderParameter(Encoder.Compression, (long)EncoderValue.CompressionLZW);

#pragma warning disable CA1416 // Validate platform compatibility
                            // Here the mask is the 32-bit grey bitmap, unlike the 1-bit bitmap of
                            // the empty path.
                            maskImage.Save(alfaStream, imageCodecInfo, encParameters);
#pragma warning restore CA1416 // Validate platform compatibility

                            alfaStream.Flush();
                            alfaStream.Seek(0, SeekOrigin.Begin);

                            var alfaLength = (int)alfaStream.Length;

                            resultImage.Write(new byte[] { 0xFF, 0xE0 }, 0, 0x02);
                            // Same segment layout as in InsertAlfaMaskEmpty: the PNG length plus
                            // 10 in big-endian, then "ALFA", then the 32-bit PNG length.
                            buffer = BitConverter.GetBytes((ushort)(alfaLength + 10));
                            resultImage.WriteByte(buffer[1]);
                            resultImage.WriteByte(buffer[0]);
                            resultImage.Write(new byte[]
                            {
                                0x41, 0x4C, 0x46, 0x41
                            }, 0, 0x04);
                            buffer = BitConverter.GetBytes(alfaLength);
                            resultImage.WriteByte(buffer[3]);
                            resultImage.WriteByte(buffer[2]);
                            resultImage.WriteByte(buffer[1]);
                            resultImage.WriteByte(buffer[0]);

                            alfaStream.CopyTo(resultImage);
                        }

                        // The rest of the JPEG follows the new segment, starting where the prefix
                        // copy stopped.
                        stream.CopyTo(resultImage);

                        resultImage.Flush();
                        resultImage.Seek(0, SeekOrigin.Begin);

                        return resultImage;
                    }

                    throw new InvalidDataException("Stream is not a JPEG image!");
                }
                else
                {
                    return InsertAlfaMaskEmpty(stream, width, height);
                }
            }

            /// <summary>
            /// Builds a 1-bit bitmap of the given size with every pixel bit set.
            /// </summary>
            private Image CreateAlfaMaskEmpty(int width, int height)
            {
                // Format1bppIndexed packs eight pixels per byte, with the leftmost pixel in the
                // highest bit.
                var bitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);
                var bitmapData = bitmap.LockBits(new Rectangle(0, 0, width, height),
                    ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);

                for (int i = 0; i < height; i++)
                {
                    // Each row gets a new zeroed buffer, so only the bits set below are on.
                    var line = new byte[(width + 7) / 8];
                    for (int j = 0; j < width; j++)
                    {
                        // Sets every bit, so each pixel takes palette entry 1. Rows are padded to
                        // whole bytes. Example: width 300 gives 38 bytes, with the last four bits
                        // left clear.
                        line[j / 8] |= (byte)(0x80 >> (j % 8));
                    }
                    // Only line.Length bytes are copied per row; the bitmap stride may be wider.
                    // Row address in 64 bits: an int cast cuts the pointer in a 64-bit process.
                    Marshal.Copy(line, 0, (IntPtr)((long)bitmapData.Scan0
                        + bitmapData.Stride * i), line.Length);
                }

                // Unlocked before returning, so the caller can encode the bitmap.
                bitmap.UnlockBits(bitmapData);

                return bitmap;
            }

            /// <summary>
            /// Builds an opaque grey bitmap the same size as the image, in which each pixel's level
            /// equals the source pixel's alpha.
            /// </summary>
            private unsafe bool ExtractMaskFromImage(Image image, out Image mask)
            {
                // The image has to be a Bitmap for LockBits.
                var bitmap = image as Bitmap;
                var size = image.Size;
                var result = new System.Drawing.Bitmap(bitmap.Width, bitmap.Height,
                    PixelFormat.Format32bppPArgb);

                var rect = new Rectangle(0, 0, size.Width, size.Height);

                // Locked as premultiplied ARGB, each pixel is four bytes in blue, green, red,
                // alpha order, so index 3 is the alpha byte.
                var bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppPArgb);
                // The result is locked for writing with the same rectangle and format, so pixel
                // positions line up one to one.
                var resultData = result.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format32bppPArgb);

                for (int y = 0; y < size.Height; y++)
                {
                    byte* pixelRow1 = (byte*)(void*)(IntPtr)bitmapData.Scan0 + (y * bitmapData.Stride);
                    byte* pixelRow2 = (byte*)(void*)(IntPtr)resultData.Scan0 + (y * resultData.Stride);
                    for (int x = 0; x < size.Width; x++)
                    {
                        int pixelPosition = 4 * x;
                        // Copying alpha into blue, green and red with full opacity gives an opaque
                        // grey mask. Alpha 0 becomes black and 255 becomes white.
                        pixelRow2[pixelPosition + 0] = pixelRow1[pixelPosition + 3];
                        pixelRow2[pixelPosition + 1] = pixelRow1[pixelPosition + 3];
                        pixelRow2[pixelPosition + 2] = pixelRow1[pixelPosition + 3];
                        pixelRow2[pixelPosition + 3] = 255;
                    }
                }

                // Both bitmaps are unlocked before the result is handed out.
                result.UnlockBits(resultData);
                bitmap.UnlockBits(bitmapData);

                mask = result;
                // Always returns true.
                return true;
            }

            /// <summary>
            /// Finds an installed encoder by MIME type, for example image/jpeg, and returns null
            /// when none matches.
            /// </summary>
            private static ImageCodecInfo GetEncoderInfo(String mimeType)
            {
                int j;
                var encoders = ImageCodecInfo.GetImageEncoders();
                for (j = 0; j < encoders.Length; ++j)
                {
                    if (encoders[j].MimeType == mimeType)
                        return encoders[j];
                }
                return null;
            }

            /// <summary>
            /// Matches on FormatID, the same Guid that ImageFormat exposes.
            /// </summary>
            private static ImageCodecInfo GetEncoderInfo(Guid imageFormat)
            {
                int j;
                var encoders = ImageCodecInfo.GetImageEncoders();
                for (j = 0; j < encoders.Length; ++j)
                {
                    if (encoders[j].FormatID == imageFormat)
                        return encoders[j];
                }
                // Returns null when no installed encoder matches.
                return null;
            }

#pragma warning disable CA1416 // Validate platform compatibility
            /// <summary>
            /// Lets callers pass ImageFormat.Png or ImageFormat.Jpeg directly.
            /// </summary>
            private static ImageCodecInfo GetEncoderInfo(ImageFormat imageFormat) =>
                GetEncoderInfo(imageFormat.Guid);
#pragma warning restore CA1416 // Validate platform compatibility

            /// <summary>
            /// Maps each size to its pixel dimensions. These match the size button captions, for
            /// example Large is 591 x 394 and SimLarge is 640 x 640.
            /// </summary>
            public Size GetThumbnailImageSize(ThumbnailImageSize imageSize)
            {
                switch (imageSize)
                {
                    case ThumbnailImageSize.Mini: return new Size(32, 32);
                    case ThumbnailImageSize.Small: return new Size(90, 60);
                    case ThumbnailImageSize.Medium: return new Size(300, 200);
                    case ThumbnailImageSize.Large: return new Size(591, 394);
                    case ThumbnailImageSize.Big: return new Size(1000, 667);
                    case ThumbnailImageSize.SimMedium: return new Size(256, 256);
                    case ThumbnailImageSize.SimLarge: return new Size(640, 640);
                    // Any other size throws, including from ReadTrayImage and LoadImage when a
                    // stored size has no entry here.
                    default: throw new NotSupportedException();
                }
            }
        }

        #endregion

        #region Image settings

        /// <summary>
        /// Settings for one replacement: x and y are the offset from GetNewOffset, and quality is
        /// the JPEG quality, which qualityValue limits to 80 to 100.
        /// </summary>
        private class ImageSettings
        {
            /// <summary>
            /// Offset from GetNewOffset; LoadImage restores the offset boxes from it.
            /// </summary>
            public int x, y;
            /// <summary>
            /// The default of 90 matches the quality that the rest of the form falls back to.
            /// </summary>
            public int quality = 90;
        }

        #endregion
    }
}
