using System.Drawing.Imaging;

namespace SeldaZa.Drawing
{
    /// <summary>Named color transforms; see ColorMatrixPresets for the matrices.</summary>
    public enum ColorMatrixPreset
    {
        /// <summary>Colors unchanged.</summary>
        None = 0,
        /// <summary>Gray by luminance (ITU-R BT.601 weights). RequiredPacksForm2 asks for it by its number, 11.</summary>
        GrayScale = 11,
        /// <summary>Gray by luminance, with the bright end pulled down to 60 %, so white turns mid gray.</summary>
        RemoveHighlights = 12,
    }

    /// <summary>
    /// Color matrices for ImageAttributes.SetColorMatrix. Each property returns a new matrix, so
    /// callers may change it.
    /// </summary>
    public static class ColorMatrixPresets
    {
        /// <summary>Gray as the plain average of red, green and blue.</summary>
        public static ColorMatrix GrayScale3 => Gray(1f / 3f, 1f / 3f, 1f / 3f, 1f);

        /// <summary>Colors unchanged, at half opacity.</summary>
        public static ColorMatrix AlphaBlend50 => SetAlphaBlend(ColorMatrixPreset.None, 0.5f);

        /// <summary>A copy of matrix whose red, green and blue results are multiplied by brightness.</summary>
        public static ColorMatrix SetBrigthness(ColorMatrix matrix, float brightness)
        {
            ColorMatrix result = Copy(matrix);
            for (int row = 0; row < 5; row++)
            {
                for (int col = 0; col < 3; col++)
                {
                    result[row, col] *= brightness;
                }
            }
            return result;
        }

        /// <summary>The matrix of preset, with the opacity multiplied by alpha.</summary>
        public static ColorMatrix SetAlphaBlend(ColorMatrixPreset preset, float alpha)
        {
            ColorMatrix result = GetMatrix(preset);
            result.Matrix33 *= alpha;
            return result;
        }

        internal static ColorMatrix GetMatrix(ColorMatrixPreset preset)
        {
            switch (preset)
            {
                case ColorMatrixPreset.GrayScale:
                    return Gray(0.299f, 0.587f, 0.114f, 1f);
                case ColorMatrixPreset.RemoveHighlights:
                    return Gray(0.299f, 0.587f, 0.114f, 0.6f);
                default:
                    return new ColorMatrix();
            }
        }

        private static ColorMatrix Gray(float r, float g, float b, float scale)
        {
            ColorMatrix m = new ColorMatrix();
            for (int col = 0; col < 3; col++)
            {
                m[0, col] = r * scale;
                m[1, col] = g * scale;
                m[2, col] = b * scale;
            }
            return m;
        }

        private static ColorMatrix Copy(ColorMatrix matrix)
        {
            ColorMatrix result = new ColorMatrix();
            for (int row = 0; row < 5; row++)
            {
                for (int col = 0; col < 5; col++)
                {
                    result[row, col] = matrix[row, col];
                }
            }
            return result;
        }
    }
}
