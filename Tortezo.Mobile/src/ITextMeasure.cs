/*
 * Text measuring: height for a given content, font, width and style, height of HTML content, and
 * width for a given font.
 */
namespace Tortezo.Mobile
{
    public interface ITextMeasure
    {
        double MeasureHeight(string content, double fontSize, string fontfamily, double width, bool isBold = false, bool isItalic = false);
        double MeasureHtmlHeight(string content, double width);

        double MeasureWidth(string content, double fontSize, string fontfamily);
    }
}
