// The forms call SeldaZa's FontHelper.Scale; Helpers.FontHelper (ScaleFont) has the same name.
global using FontHelper = SeldaZa.Drawing.FontHelper;
