/*
 * Computes how large and where an image should be drawn inside a rectangle, then draws it there
 * through Graphics extension methods. CalcDrawingSize picks the drawn size from the stretch mode,
 * and CalcDrawingOffset centers that size in the constraint. Both DrawImageStretched variants
 * combine the two and clip drawing to the constraint bounds, so oversized results are cropped.
 * SetHighQuality switches a Graphics to high-quality rendering and returns the saved state, which
 * the caller passes to Restore.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Sims4TrayImporter.Drawing
{
    /// <summary>
    /// Image拉伸计算器
    /// </summary>
    public static class ImageStretcher
    {
        /// <summary>
        /// 计算指定图片和拉伸模式计算显示大小。
        /// </summary>
        /// <param name="imageSize">图片大小。</param>
        /// <param name="constrainSize">约束大小。</param>
        /// <param name="stretch">拉伸模式。</param>
        /// <param name="direction">拉伸方向。</param>
        /// <returns>一个 <see cref="Size" /> 包含将要显示的大小。</returns>
        public static Size CalcDrawingSize(Size imageSize, Size constrainSize,
            ImageStretchMode stretch, ImageStretchDirection direction)
        {
            // None keeps the native size, Uniform fits the whole image inside the constraint, and
            // UniformToFill covers the whole constraint. Every other mode, including Fill, returns
            // the constraint size itself, so the image is stretched to it without keeping its
            // aspect ratio.
            switch (stretch)
            {
                case ImageStretchMode.None:
                    return imageSize;
                case ImageStretchMode.Uniform:
                    {
                        var cs = constrainSize;
                        float scaleX, scaleY, scale;
                        // When the image fits on both sides, both ratios are at least 1, and the
                        // smaller one enlarges the image until one side touches the constraint:
                        // 50x25 in 100x100 gives scaleX 2 and scaleY 4, so scale is 2 and the
                        // result is 100x50.
                        if (imageSize.Width <= cs.Width && imageSize.Height <= cs.Height)
                        {
                            if (imageSize.Width != cs.Width)
                            {
                                scaleX = (float)cs.Width / imageSize.Width;
                            }
                            else
                            {
                                scaleX = 1;
                            }
                            if (imageSize.Height != cs.Height)
                            {
                                scaleY = (float)cs.Height / imageSize.Height;
                            }
                            else
                            {
                                scaleY = 1;
                            }

                            if (scaleX <= scaleY)
                            {
                                scale = scaleX;
                            }
                            else
                            {
                                scale = scaleY;
                            }
                        }
                        else
                        {
                            // At least one side overflows here, so the smaller ratio is below 1
                            // and the image shrinks until both sides fit: 300x200 in 100x100 gives
                            // scaleX 1/3 and scaleY 1/2, so scale is 1/3 and the result is about
                            // 100x66.
                            if (imageSize.Width != cs.Width)
                            {
                                scaleX = (float)cs.Width / imageSize.Width;
                            }
                            else
                            {
                                scaleX = 1;
                            }
                            if (imageSize.Height != cs.Height)
                            {
                                scaleY = (float)cs.Height / imageSize.Height;
                            }
                            else
                            {
                                scaleY = 1;
                            }

                            if (scaleX <= scaleY)
                            {
                                scale = scaleX;
                            }
                            else if (scaleY <= 1)
                            {
                                scale = scaleY;
                            }
                            else
                            {
                                scale = 1;
                            }
                        }
                        // SizeF.ToSize truncates fractional pixels, so each side can come out up
                        // to one pixel short of the exact scaled size.
                        return new SizeF(imageSize.Width * scale, imageSize.Height * scale).ToSize();
                    }
                // Takes the larger of the two ratios, so both sides reach at least the constraint
                // and one overflows: 200x100 in 100x100 gives scaleX 0.5 and scaleY 1, so scale is
                // 1 and the result is 200x100. The extra width is later cropped by the clip in the
                // draw methods.
                case ImageStretchMode.UniformToFill:
                    {
                        var cs = constrainSize;
                        float scaleX, scaleY;
                        float scale;
                        if (imageSize.Width != cs.Width)
                        {
                            scaleX = (float)cs.Width / imageSize.Width;
                        }
                        else
                        {
                            scaleX = 1;
                        }
                        if (imageSize.Height != cs.Height)
                        {
                            scaleY = (float)cs.Height / imageSize.Height;
                        }
                        else
                        {
                            scaleY = 1;
                        }

                        if (scaleX >= scaleY)
                        {
                            scale = scaleX;
                        }
                        else if (scaleY != 1)
                        {
                            scale = scaleY;
                        }
                        else
                        {
                            scale = 1;
                        }

                        return new SizeF(imageSize.Width * scale, imageSize.Height * scale).ToSize();
                    }
                default:
                    return constrainSize;
            }
        }

        /// <summary>
        /// 计算对指定图片和大小的约束下图片显示的偏移量。
        /// </summary>
        /// <param name="imageSize">图片大小。</param>
        /// <param name="constrainSize">约束大小。</param>
        /// <returns>一个 <see cref="Point" /> 包含在指定约束下将要显示的偏移量。</returns>
        public static Point CalcDrawingOffset(Size imageSize, Size constrainSize)
        {
            var cs = constrainSize;
            // Integer division rounds toward zero: a 50 wide image in 101 gets left 25, and a 200
            // wide image in 100 gets left -50, which places the overflow equally outside both
            // edges.
            int left = (cs.Width - imageSize.Width) / 2;
            int top = (cs.Height - imageSize.Height) / 2;
            return new Point(left, top);
        }

        /// <summary>
        /// 按<see cref="ImageStretchMode" />在指定的约束矩形区域绘制指定的图像。
        /// </summary>
        /// <param name="graphics">当前GDI+图形。</param>
        /// <param name="image">要绘制的图像。</param>
        /// <param name="constrainBounds">约束的矩形边界。</param>
        /// <param name="stretch">拉伸模式。</param>
        /// <param name="direction">拉伸方向。</param>
        public static void DrawImageStretched(this Graphics graphics, Image image, Rectangle constrainBounds,
            ImageStretchMode stretch = ImageStretchMode.Fill, ImageStretchDirection direction = ImageStretchDirection.Both)
        {
            // This draws the image at the computed drawing size, centred in the constraint bounds.
            var oriImageSize = image.Size;
            // Location returns a Point copy, so offsetting it below leaves constrainBounds
            // unchanged.
            var drawingLocation = constrainBounds.Location;
            // The size is centered relative to the constraint's own origin, then shifted by the
            // bounds' location to get drawing coordinates.
            var drawingImageSize = CalcDrawingSize(oriImageSize, constrainBounds.Size, stretch, direction);
            var drawingImageSizeOffset = CalcDrawingOffset(drawingImageSize, constrainBounds.Size);
            drawingLocation.Offset(drawingImageSizeOffset);
            // The previous clip is kept and put back after drawing, so clipping to constrainBounds
            // affects only this image. Without the clip, None and UniformToFill results larger
            // than the bounds would paint outside them.
            var oldClip = graphics.Clip;
            using (var newClip = new Region(constrainBounds))
            {
                graphics.Clip = newClip;
                graphics.DrawImage(image, new Rectangle(drawingLocation, drawingImageSize));
                graphics.Clip = oldClip;
            }
        }

        public static void DrawImageStretched2(this Graphics graphics, Image image, Rectangle constrainBounds,
            ImageStretchMode stretch = ImageStretchMode.Fill, ImageStretchDirection direction = ImageStretchDirection.Both)
        {
            var oriImageSize = image.Size;
            // Bounds with zero or negative width or height draw nothing, which also keeps the size
            // math away from zero-sized constraints.
            if (constrainBounds.Width > 0 && constrainBounds.Height > 0)
            {
                var drawingImageSize = CalcDrawingSize(oriImageSize, constrainBounds.Size, stretch, direction);
                var drawingImageSizeOffset = CalcDrawingOffset(drawingImageSize, constrainBounds.Size);
                drawingImageSizeOffset.Offset(constrainBounds.Location);
                // Quality settings are saved before drawing and undone by Restore at the end,
                // after the clip has been put back.
                var oldGraphicsState = graphics.SetHighQuality();
                var oldClip = graphics.Clip;
                using (var newClip = new Region(constrainBounds))
                {
                    graphics.Clip = newClip;
                    using (var attributes = new ImageAttributes())
                    {
                        // Mirrored tiling makes the bicubic filter sample reflected edge pixels
                        // instead of the area outside the image, which would otherwise show as a
                        // faint border along the scaled image's edges.
                        attributes.SetWrapMode(WrapMode.TileFlipXY);
                        graphics.DrawImage(image, new Rectangle(drawingImageSizeOffset, drawingImageSize),
                            0, 0, oriImageSize.Width, oriImageSize.Height, GraphicsUnit.Pixel, attributes);
                    }
                    graphics.Clip = oldClip;
                }
                graphics.Restore(oldGraphicsState);
            }
        }

        /// <summary>
        /// 设置高质量图形显示
        /// </summary>
        /// <param name="graphics">当前GDI+图形。</param>
        /// <returns>一个用于表示调用前GDI+图形状态的 <see cref="GraphicsState"/></returns>
        public static GraphicsState SetHighQuality(this Graphics graphics)
        {
            // Save must come before the changes so that the returned state holds the caller's
            // settings; passing it to Graphics.Restore undoes all four settings at once.
            var state = graphics.Save();
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            return state;
        }
    }
}
