/*
 * Builds and paints one hexagonal trait tile. The constructor computes a regular hexagon's six
 * corners and its bounding box once. Draw fills the hexagon and strokes its border, then places
 * one of three things inside: a region cut from an image strip, a whole Image, or a shadowed
 * question mark. It adds a small warning triangle when no Image is set or IsMissing is true.
 * DrawShadow paints two slightly larger translucent hexagons; if it runs before Draw, the filled
 * tile covers their centre and only a thin rim shows. Pens and brushes are created on first draw
 * and cached, and the colour and width setters drop that cache. Offset moves the stored geometry
 * permanently, while the x and y draw arguments shift only that one paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using SeldaZa.Drawing;
using Sims4TrayImporter.TraitData;

namespace Sims4TrayImporter.SimData
{
    // Display trait data [in player's sim] or types of available trait data view component 
    class TraitView : IDisposable
    {
        /// <summary>
        /// Defaults to the large size (a hexagon built around a 50-pixel circle) with flat top and
        /// bottom edges.
        /// </summary>
        public TraitView(SimTraitModel traitModel) : this(traitModel, true , HexagonDirection.Horizontal)
        {
        }

        /// <summary>
        /// Horizontal puts two corners on the top edge and two on the bottom, giving flat top and
        /// bottom. Vertical gives flat left and right sides with a corner at top and bottom.
        /// </summary>
        public enum HexagonDirection
        {
            Horizontal, Vertical
        }

        // Constructor
        public TraitView(SimTraitModel traitModel, bool large, HexagonDirection direction = HexagonDirection.Horizontal)
        {
            TraitModel = traitModel;
            _large = large;
            _direction = direction;
            // Geometry is fixed here from large and direction. Setting TraitModel later does not
            // rebuild Points, though DrawShadow reads the model once, when it first builds the
            // shadow.
            Init(large, direction);
        }
        /// <summary>
        /// Kept so DrawShadow can build its shadow hexagons later at the same size and orientation;
        /// the constructor always overwrites these initial values.
        /// </summary>
        bool _large = true;
        HexagonDirection _direction = HexagonDirection.Horizontal;
        SimTraitModel _traitModel;


        void Init(bool large, HexagonDirection direction)
        {
            // A 50- or 32-pixel circle yields a hexagon whose flat-to-flat height is that many
            // pixels, anchored at the origin. For 50, the side is about 28.87 and the
            // corner-to-corner width is about 57.74.
            var pnts = CreateHexagonFromEllipse(large ? 50 : 32, direction: direction);
            var bnds = GetPolygonBounds(pnts);
            
            this.IsVisible = true;
            Points = pnts;
            // Casting truncates the fractional extent, so the integer bounds can be up to a pixel
            // smaller than the polygon, e.g. about 57 wide for the large horizontal tile.
            _bounds = new Rectangle((int)bnds.X, (int)bnds.Y, (int)bnds.Width, (int)bnds.Height);
            // For the large horizontal tile this gives SideWidth and LongSide of about 28.87 and
            // ShortSide of about 14.43; see GetHexagonSideWidth for how each edge is measured.
            SideWidth = GetHexagonSideWidth(pnts, out _shortSide, out _longSide);
        }
        public SimTraitModel TraitModel { get => _traitModel; set => _traitModel = value; }
        public PointF[] Points { get; private set; }

        RectangleF _bounds;
        public RectangleF Bounds => _bounds;
        public float SideWidth { get; private set; }

        float _shortSide, _longSide;
        public float ShortSide => _shortSide;
        public float LongSide => _longSide;

        int _brWidth = 3;
        Color _brColor = Color.Gold;
        Color _bgColor = Color.Silver;

        /// <summary>
        /// Changing the width disposes the cached pen so the next Draw creates one with the new
        /// width. A width of zero or less makes Draw skip the border entirely.
        /// </summary>
        public int BorderWidth
        {
            get => _brWidth;
            set
            {
                if (value != _brWidth)
                {
                    _brWidth = value;
                    if (_brPen != null)
                    {
                        _brPen.Dispose();
                        _brPen = null;
                    }
                }
            }
        }
        Pen _brPen = null;

        /// <summary>
        /// Follows the same cache-dropping rule as BorderWidth, so a new colour takes effect on the
        /// next Draw.
        /// </summary>
        public Color BorderColor
        {
            get => _brColor;
            set
            {
                if (value != _brColor)
                {
                    _brColor = value;
                    if (_brPen != null)
                    {
                        _brPen.Dispose();
                        _brPen = null;
                    }
                }
            }
        }

        // Polygon interior color
        public Color FillColor
        {
            get => _bgColor;
            set
            {
                if (value != _bgColor)
                {
                    _bgColor = value;
                    if (_bgBrush != null)
                    {
                        _bgBrush.Dispose();
                        _bgBrush = null;
                    }
                }
            }
        }
        Brush _bgBrush;

        /// <summary>
        ///  Inside parts of hexagon
        /// </summary>
        public Image Image { get; set; }
        /// <summary>
        /// When false, Draw and DrawShadow return at once; Init sets it to true.
        /// </summary>
        public bool IsVisible { get; set; }
        /// <summary>
        /// Forces the warning triangle in Draw even when an Image is present.
        /// </summary>
        public bool IsMissing { get; set; }

        /// <summary>
        /// When ImageStrip is set and ImageStripBounds is non-empty, Draw shows only that
        /// source-pixel region of the strip, in place of Image.
        /// </summary>
        public Image ImageStrip { get; set; }
        public Rectangle ImageStripBounds { get; set; }

        /// <summary>
        ///  Display [actual data img => Image]
        /// </summary>
        public void Draw(Graphics graphics, float x = 0, float y = 0)
        {
            if (!IsVisible) return;

            if (_bgBrush == null)
            {
                _bgBrush = new SolidBrush(_bgColor);
            }

            PointF[] points;
            // A non-zero x or y paints a shifted copy and leaves Points untouched. At 0,0 the
            // stored array is passed straight to the Graphics calls.
            if (x != 0f || y != 0f)
            {
                points = new PointF[this.Points.Length];
                for (int i = 0; i < points.Length; ++i)
                {
                    points[i].X = this.Points[i].X + x;
                    points[i].Y = this.Points[i].Y + y;
                }
            }
            else
            {
                points = this.Points;
            }

            // The fill goes first so the centred border stroke paints over the outer half-width of
            // the fill.
            graphics.FillPolygon(_bgBrush, points);

            // Border
            if (_brWidth > 0)
            {
                if (_brPen == null)
                {
                    // The pen stays cached until BorderWidth, BorderColor or Dispose clears it.
                    // Center alignment straddles the edge, so half the stroke falls outside Points
                    // and Bounds.
                    _brPen = new Pen(_brColor, BorderWidth)
                    {
                        Alignment = PenAlignment.Center
                    };
                }
                graphics.DrawPolygon(_brPen, points);
            }

            // Fill avaliable img data 
            Rectangle dbounds;
            {
                Rectangle imagebounds = new Rectangle((int)(this.Bounds.X + x), (int)(this.Bounds.Y + y), (int)this.Bounds.Width, (int)this.Bounds.Height);
                dbounds = imagebounds;
                // Shrinks the box by 10% of its width and height on each side. For 57 by 50
                // bounds, Inflate(-5, -5) gives 47 by 40, and the box then moves one pixel right
                // and down.
                dbounds.Inflate(
                    -(int)(this.Bounds.Width * 0.2f / 2),
                    -(int)(this.Bounds.Height * 0.2f / 2));
                dbounds.Offset(1, 1);
                if (this.ImageStrip != null && !this.ImageStripBounds.IsEmpty)
                {
                    // The fit size is taken against a box 5 pixels larger on each side than
                    // dbounds, so the strip picture can end up bigger than dbounds itself.
                    Rectangle sbounds = dbounds;
                    sbounds.Inflate(5, 5);
                    Size imgSize = ImageTools.GetScaledSize(this.ImageStripBounds.Size, sbounds.Size, ImageScaleMode.Fit);
                    // Keeps the right edge of dbounds, aligns the bottom and then drops it 4
                    // pixels lower. Example: dbounds 47x40 at (6,6) with a 30x30 size gives
                    // (23,20), 30x30. The warning triangle below is placed against this resized
                    // box.
                    dbounds.X += dbounds.Width - imgSize.Width;
                    dbounds.Y += dbounds.Height - imgSize.Height + 4;
                    dbounds.Width = imgSize.Width;
                    dbounds.Height = imgSize.Height;

                    // Only the ImageStripBounds region of the strip is drawn, scaled into dbounds.
                    graphics.DrawImage(this.ImageStrip, dbounds, this.ImageStripBounds, GraphicsUnit.Pixel);
                }
                else if (this.Image != null)
                {
                    graphics.DrawImageCentered(this.Image, dbounds);
                }
                else
                {
                    // Text
                    imagebounds.Offset(1, 1);
                    // With no strip and no Image, a question mark is centred on the whole tile
                    // box. A half-transparent black copy, offset 3 right and 2 down, is drawn
                    // first as its shadow.
                    using (var font = new Font(Control.DefaultFont.Name, 22, FontStyle.Bold))
                    using (var sFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    {
                        Rectangle shadowbounds = imagebounds;
                        shadowbounds.Offset(3, 2);

                        // _shadBrush is shared with the warning sign below and is created by
                        // whichever runs first.
                        if (_shadBrush == null)
                        {
                            _shadBrush = new SolidBrush(Color.FromArgb(128, Color.Black));
                        }

                        graphics.DrawString("?", font, _shadBrush, shadowbounds, sFormat);

                        graphics.DrawString("?", font, Brushes.White, imagebounds, sFormat);
                    }
                }

                
            }

            // Warning sign
            if (this.Image == null || this.IsMissing)
            {
                // The 12-pixel triangle sits in the bottom-left corner of dbounds, and its
                // 14-pixel shadow is one pixel larger on each side. It appears whenever Image is
                // null, so a strip picture or the question mark also gets it.
                Rectangle imagebounds = new Rectangle(dbounds.X + 2, dbounds.Bottom - (14), 12, 12);
                Rectangle shadowbounds = new Rectangle(dbounds.X + 1, dbounds.Bottom - (15), 14, 14);

                if (_shadBrush == null)
                {
                    _shadBrush = new SolidBrush(Color.FromArgb(128, Color.Black));
                }

                graphics.FillPolygon(_shadBrush, new Point[]
                    {
                        new Point(shadowbounds.X, shadowbounds.Bottom),
                        new Point(shadowbounds.X + shadowbounds.Width / 2, shadowbounds.Y),
                        new Point(shadowbounds.Right, shadowbounds.Bottom)
                    });

                graphics.FillPolygon(Brushes.Gold, new Point[]
                    {
                        new Point(imagebounds.X, imagebounds.Bottom),
                        new Point(imagebounds.X + imagebounds.Width / 2, imagebounds.Y),
                        new Point(imagebounds.Right, imagebounds.Bottom)
                    });

                imagebounds.Offset(0, 1);
                using (var font = new Font(Control.DefaultFont.Name, 7, FontStyle.Bold))
                using (var sFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                {
                    graphics.DrawString("!", font, Brushes.Black, imagebounds, sFormat);
                }
            }
        }
        Brush _shadBrush;


        Brush _bgShadowBrush1, _bgShadowBrush2;
        PointF[] ShadowPoints1, ShadowPoints2;

        /// <summary>
        /// Draw shadow
        /// </summary>
        public void DrawShadow(Graphics graphics, float x = 0, float y = 0)
        {
            if (!IsVisible) return;

            // Two very faint blacks, at alpha 15 and 7, created once and reused.
            if (_bgShadowBrush1 == null || _bgShadowBrush2 == null)
            {
                _bgShadowBrush1 = new SolidBrush(Color.FromArgb(15, Color.Black));
                _bgShadowBrush2 = new SolidBrush(Color.FromArgb(7, Color.Black));
            }
            // The shadow corners are built only on the first call, shifted by the tile's bounds
            // position at that moment. Later Offset calls move Points and Bounds but not these
            // arrays.
            if (ShadowPoints1 == null || ShadowPoints2 == null)
            {
                ShadowInit(this._large, this._direction);
                SetPolygonOffset(this.ShadowPoints1, this._bounds.X, this._bounds.Y);
                SetPolygonOffset(this.ShadowPoints2, this._bounds.X, this._bounds.Y);
            }

            PointF[] points1, points2;

            if (x != 0f || y != 0f)
            {
                points1 = new PointF[this.ShadowPoints1.Length];
                points2 = new PointF[this.ShadowPoints1.Length];
                for (int i = 0; i < points1.Length; ++i)
                {
                    points1[i].X = this.ShadowPoints1[i].X + x;
                    points1[i].Y = this.ShadowPoints1[i].Y + y;
                    points2[i].X = this.ShadowPoints2[i].X + x;
                    points2[i].Y = this.ShadowPoints2[i].Y + y;
                }
            }
            else
            {
                points1 = this.ShadowPoints1;
                points2 = this.ShadowPoints2;
            }

            // The larger, fainter hexagon is painted first and the smaller one over it. Their
            // overlap stacks alpha and is darker, so the halo fades outward.
            graphics.FillPolygon(_bgShadowBrush2, points2);
            graphics.FillPolygon(_bgShadowBrush1, points1);
        }

        void ShadowInit(bool large, HexagonDirection direction)
        {
            // The shadow circles are 2 pixels wider than the tile's (52 or 34) and start at -1, so
            // the first halo reaches about a pixel past the tile's flat edges. The second adds 2
            // more and starts at -2. An environment-score trait widens both by 3.5 and moves them
            // 2 further out, e.g. 55.5 at -3 and 57.5 at -4.
            double width = (large ? 50 : 32) + 2;
            int mn = large ? -1 : -1;
            if (_traitModel != null && _traitModel.Type == TraitData.TraitType.EnvironmentScore)
            {
                mn -= 2;
                width += 3.5;
            }
            var pnts = CreateHexagonFromEllipse(width, mn, mn, direction);
            this.ShadowPoints1 = pnts;
            width += 2;
            mn--;
            pnts = CreateHexagonFromEllipse(width, mn, mn, direction);
            this.ShadowPoints2 = pnts;
        }



        /// <summary>
        /// Moves the stored corners in place, and the bounds with them, so the shift persists for
        /// every later Draw. The int and float overloads differ only in argument type.
        /// </summary>
        public void Offset(int x, int y)
        {
            SetPolygonOffset(this.Points, x, y);
            this._bounds.Offset(x, y);
        }
        public void Offset(float x, float y)
        {
            SetPolygonOffset(this.Points, x, y);
            this._bounds.Offset(x, y);
        }


        /// <summary>
        /// Scans the corners for their extents, with the minimums starting at 0. For hexagons built
        /// at the origin, the box therefore runs from (0,0) to the largest X and Y.
        /// </summary>
        static RectangleF GetPolygonBounds(PointF[] points)
        {
            float minX = 0, minY = 0, maxX = 0, maxY = 0;
            for (int i = 0; i < points.Length; ++i)
            {
                if (points[i].X < minX)
                    minX = points[i].X;
                else if (points[i].X > maxX)
                    maxX = points[i].X;

                if (points[i].Y < minX)
                    minY = points[i].Y;
                else if (points[i].Y > maxY)
                    maxY = points[i].Y;
            }
            return new RectangleF(minX, minY, maxX - minX, maxY - minY);
        }
        /// <summary>
        /// Shifts the array in place and returns that same array, not a copy.
        /// </summary>
        static PointF[] SetPolygonOffset(PointF[] points, int x, int y)
        {
            for (int i = 0; i < points.Length; ++i)
            {
                points[i].X += x;
                points[i].Y += y;
            }
            return points;
        }
        static PointF[] SetPolygonOffset(PointF[] points, float x, float y)
        {
            for (int i = 0; i < points.Length; ++i)
            {
                points[i].X += x;
                points[i].Y += y;
            }
            return points;
        }

        /// <summary>
        /// sideProject (half the side, from sin 30°) is each slanted edge's horizontal reach, and
        /// sideInterval (side × cos 30°) its vertical reach. A horizontal hexagon is thus 2 × side
        /// wide and 2 × sideInterval tall, with corners running clockwise on screen from the
        /// top-left one. The vertical layout starts at the upper end of the left side and runs the
        /// other way round.
        /// </summary>
        static PointF[] CreateHexagon(double sideWidth, int x = 0, int y = 0, HexagonDirection direction = HexagonDirection.Horizontal)
        {
            var pnts = new PointF[6];

            var sideProject = (float)(Math.Sin(Math.PI / 6) * sideWidth);
            var sideInterval = (float)(Math.Cos(Math.PI / 6) * sideWidth);
            var sideLength = (float)(sideWidth);

            if (direction == HexagonDirection.Horizontal)
            {
                pnts[0] = new PointF(x + sideProject, y);
                pnts[1] = new PointF(x + sideProject + sideLength, y);
                pnts[2] = new PointF(x + sideProject + sideLength + sideProject, y + sideInterval);
                pnts[3] = new PointF(x + sideProject + sideLength, y + sideInterval + sideInterval);
                pnts[4] = new PointF(x + sideProject, y + sideInterval + sideInterval);
                pnts[5] = new PointF(x, y + sideInterval);
            }
            else
            {
                pnts[0] = new PointF(x, y + sideProject);
                pnts[1] = new PointF(x, y + sideProject + sideLength);
                pnts[2] = new PointF(x + sideInterval, y + sideProject + sideLength + sideProject);
                pnts[3] = new PointF(x + sideInterval + sideInterval, y + sideProject + sideLength);
                pnts[4] = new PointF(x + sideInterval + sideInterval, y + sideProject);
                pnts[5] = new PointF(x + sideInterval, y);
            }

            return pnts;
        }
        /// <summary>
        /// Uses the same corner layout as the int overload but accepts fractional origins;
        /// ShadowInit reaches this overload because its width is a double.
        /// </summary>
        static PointF[] CreateHexagon(double sideWidth, float x = 0f, float y = 0f, HexagonDirection direction = HexagonDirection.Horizontal)
        {
            var pnts = new PointF[6];

            var sideProject = (float)(Math.Sin(Math.PI / 6) * sideWidth);
            var sideInterval = (float)(Math.Cos(Math.PI / 6) * sideWidth);
            var sideLength = (float)(sideWidth);

            if (direction == HexagonDirection.Horizontal)
            {
                pnts[0] = new PointF(x + sideProject, y);
                pnts[1] = new PointF(x + sideProject + sideLength, y);
                pnts[2] = new PointF(x + sideProject + sideLength + sideProject, y + sideInterval);
                pnts[3] = new PointF(x + sideProject + sideLength, y + sideInterval + sideInterval);
                pnts[4] = new PointF(x + sideProject, y + sideInterval + sideInterval);
                pnts[5] = new PointF(x, y + sideInterval);
            }
            else
            {
                pnts[0] = new PointF(x, y + sideProject);
                pnts[1] = new PointF(x, y + sideProject + sideLength);
                pnts[2] = new PointF(x + sideInterval, y + sideProject + sideLength + sideProject);
                pnts[3] = new PointF(x + sideInterval + sideInterval, y + sideProject + sideLength);
                pnts[4] = new PointF(x + sideInterval + sideInterval, y + sideProject);
                pnts[5] = new PointF(x + sideInterval, y);
            }

            return pnts;
        }


        /// <summary>
        /// Sin(π/2) is 1, so the side is (ellipseWidth / 2) / sin 60°: the side whose apothem
        /// equals the circle's radius, so the flat sides touch the circle. Example: 32 gives a side
        /// of 16 / 0.866 ≈ 18.48.
        /// </summary>
        static PointF[] CreateHexagonFromEllipse(int ellipseWidth, int x = 0, int y = 0, HexagonDirection direction = HexagonDirection.Horizontal)
        {
            return CreateHexagon(ellipseWidth / 2d * (Math.Sin(Math.PI / 2) / Math.Sin(Math.PI / 3)), x, y, direction);
        }
        static PointF[] CreateHexagonFromEllipse(double ellipseWidth, float x = 0f, float y = 0f, HexagonDirection direction = HexagonDirection.Horizontal)
        {
            return CreateHexagon(ellipseWidth / 2d * (Math.Sin(Math.PI / 2) / Math.Sin(Math.PI / 3)), x, y, direction);
        }


        /// <summary>
        /// Visits five of the six edges; the closing edge from the last corner back to the first is
        /// not measured. Each edge counts its X extent, or its Y extent if it is vertical. For the
        /// large horizontal tile the edges give 28.87, 14.43, 14.43, 28.87 and 14.43, so short is
        /// 14.43 and long is 28.87. The returned value stays at the first edge's 28.87, because
        /// every later edge equals short or long.
        /// </summary>
        static float GetHexagonSideWidth(PointF[] points, out float shortSide, out float longSide)
        {
            float sideWidth = 0;
            shortSide = 0;
            longSide = 0;

            for (int i = 1; i < points.Length; ++i)
            {
                float w;
                if (points[i - 1].X != points[i].X)
                {
                    w = points[i - 1].X > points[i].X ? (points[i - 1].X - points[i].X) : (points[i].X - points[i - 1].X);
                }
                else
                {
                    w = points[i - 1].Y > points[i].Y ? (points[i - 1].Y - points[i].Y) : (points[i].Y - points[i - 1].Y);
                }

                if (shortSide == 0 || w < shortSide)
                    shortSide = w;
                if (longSide == 0 || w > longSide)
                    longSide = w;

                if (sideWidth == 0 || (w != shortSide && w != longSide))
                    sideWidth = w;
            }

            return sideWidth;
        }

        /// <summary>
        /// Releases the cached border pen and fill brush and drops the trait reference. Image and
        /// ImageStrip are not disposed here, and a later Draw would create a new pen and brush.
        /// </summary>
        public void Dispose()
        {
            if (_brPen != null)
            {
                _brPen.Dispose();
                _brPen = null;
            }
            if (_bgBrush != null)
            {
                _bgBrush.Dispose();
                _bgBrush = null;
            }

            if (_traitModel != null) _traitModel = null;
        }


    }
}
