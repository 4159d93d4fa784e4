// Stand-in for DevExpress WinForms: printing and export of a grid's or tree's shown rows to CSV, HTML, RTF, XLS, XLSX, DOCX and PDF files.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using S = DocumentFormat.OpenXml.Spreadsheet;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace DevExpress.XtraPrinting
{
    // What an export writes: an optional page header and footer, the column captions, and the rows' shown texts.
    internal class ExportTable
    {
        public string Header;
        public string Footer;
        public List<string> Columns = new List<string>();
        public List<string[]> Rows = new List<string[]>();

        public IEnumerable<string[]> AllRows()
        {
            yield return Columns.ToArray();
            foreach (string[] row in Rows)
            {
                yield return row;
            }
        }
    }

    internal static class TableExporter
    {
        private static readonly object FontLock = new object();
        private static bool _fontResolverSet;

        public static void ToCsv(ExportTable table, string path)
        {
            var text = new StringBuilder();
            foreach (string[] row in table.AllRows())
            {
                text.AppendLine(string.Join(",", row.Select(CsvField)));
            }
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(true));
        }

        public static void ToHtml(ExportTable table, string path)
        {
            var html = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\"><title>");
            html.Append(WebUtility.HtmlEncode(table.Header ?? string.Empty)).Append("</title></head>\n<body>\n");
            AppendHtmlParagraph(html, table.Header);
            html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">\n<tr>");
            foreach (string column in table.Columns)
            {
                html.Append("<th>").Append(WebUtility.HtmlEncode(column)).Append("</th>");
            }
            html.Append("</tr>\n");
            foreach (string[] row in table.Rows)
            {
                html.Append("<tr>");
                foreach (string cell in row)
                {
                    html.Append("<td>").Append(WebUtility.HtmlEncode(cell).Replace("  ", "&nbsp; ")).Append("</td>");
                }
                html.Append("</tr>\n");
            }
            html.Append("</table>\n");
            AppendHtmlParagraph(html, table.Footer);
            html.Append("</body>\n</html>\n");
            File.WriteAllText(path, html.ToString(), new UTF8Encoding(false));
        }

        public static void ToRtf(ExportTable table, string path)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs18" + "\n");
            if (!string.IsNullOrEmpty(table.Header))
            {
                rtf.Append(@"\b ").Append(RtfText(table.Header)).Append(@"\b0\par" + "\n");
            }
            int width = 9600 / Math.Max(1, table.Columns.Count);
            bool header = true;
            foreach (string[] row in table.AllRows())
            {
                rtf.Append(@"\trowd\trgaph60");
                for (int i = 1; i <= row.Length; i++)
                {
                    rtf.Append(@"\clbrdrt\brdrs\clbrdrl\brdrs\clbrdrb\brdrs\clbrdrr\brdrs\cellx").Append(i * width);
                }
                rtf.Append(header ? @"\b" : @"\b0");
                foreach (string cell in row)
                {
                    rtf.Append(@"\pard\intbl ").Append(RtfText(cell)).Append(@"\cell");
                }
                rtf.Append(@"\row" + "\n");
                header = false;
            }
            rtf.Append(@"\pard\b0");
            if (!string.IsNullOrEmpty(table.Footer))
            {
                rtf.Append(' ').Append(RtfText(table.Footer)).Append(@"\par");
            }
            rtf.Append("}\n");
            File.WriteAllText(path, rtf.ToString(), Encoding.ASCII);
        }

        // The Excel 2003 XML workbook, which Excel opens as an .xls file.
        public static void ToXls(ExportTable table, string path)
        {
            XNamespace ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var sheet = new XElement(ss + "Table", table.AllRows().Select(row => new XElement(ss + "Row", row.Select(cell =>
                new XElement(ss + "Cell", new XElement(ss + "Data", new XAttribute(ss + "Type", IsNumber(cell) ? "Number" : "String"), cell))))));
            var workbook = new XDocument(
                new XProcessingInstruction("mso-application", "progid=\"Excel.Sheet\""),
                new XElement(ss + "Workbook", new XAttribute(XNamespace.Xmlns + "ss", ss.NamespaceName),
                    new XElement(ss + "Worksheet", new XAttribute(ss + "Name", "Sheet1"), sheet)));
            workbook.Save(path);
        }

        public static void ToXlsx(ExportTable table, string path)
        {
            using (SpreadsheetDocument document = SpreadsheetDocument.Create(path, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart workbook = document.AddWorkbookPart();
                workbook.Workbook = new S.Workbook();
                WorksheetPart worksheet = workbook.AddNewPart<WorksheetPart>();
                var data = new S.SheetData();
                foreach (string[] row in table.AllRows())
                {
                    data.Append(new S.Row(row.Select(cell => IsNumber(cell)
                        ? new S.Cell { DataType = S.CellValues.Number, CellValue = new S.CellValue(cell) }
                        : new S.Cell { DataType = S.CellValues.InlineString, InlineString = new S.InlineString(new S.Text(cell)) })));
                }
                worksheet.Worksheet = new S.Worksheet(data);
                workbook.Workbook.AppendChild(new S.Sheets(new S.Sheet { Id = workbook.GetIdOfPart(worksheet), SheetId = 1, Name = "Sheet1" }));
            }
        }

        public static void ToDocx(ExportTable table, string path)
        {
            using (WordprocessingDocument document = WordprocessingDocument.Create(path, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = document.AddMainDocumentPart();
                var body = new W.Body();
                if (!string.IsNullOrEmpty(table.Header))
                {
                    body.Append(WordParagraph(table.Header, true));
                }
                var borders = new W.TableBorders(
                    new W.TopBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.LeftBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.BottomBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.RightBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.InsideHorizontalBorder { Val = W.BorderValues.Single, Size = 4 },
                    new W.InsideVerticalBorder { Val = W.BorderValues.Single, Size = 4 });
                var wordTable = new W.Table(new W.TableProperties(borders), new W.TableGrid(table.Columns.Select(c => new W.GridColumn { Width = (9600 / Math.Max(1, table.Columns.Count)).ToString(CultureInfo.InvariantCulture) })));
                bool header = true;
                foreach (string[] row in table.AllRows())
                {
                    bool bold = header;
                    wordTable.Append(new W.TableRow(row.Select(cell => new W.TableCell(WordParagraph(cell, bold)))));
                    header = false;
                }
                body.Append(wordTable);
                if (!string.IsNullOrEmpty(table.Footer))
                {
                    body.Append(WordParagraph(table.Footer, false));
                }
                main.Document = new W.Document(body);
            }
        }

        public static void ToPdf(ExportTable table, string path)
        {
            SetFontResolver();
            using (var document = new PdfDocument())
            {
                var font = new XFont("Arial", 8);
                var bold = new XFont("Arial", 8, XFontStyleEx.Bold);
                const double margin = 36;
                const double lineHeight = 12;
                bool landscape = table.Columns.Count > 5;
                XGraphics graphics = null;
                double y = 0;
                double pageHeight = 0;
                double columnWidth = 0;
                Action newPage = () =>
                {
                    graphics?.Dispose();
                    PdfPage page = document.AddPage();
                    page.Orientation = landscape ? PdfSharp.PageOrientation.Landscape : PdfSharp.PageOrientation.Portrait;
                    graphics = XGraphics.FromPdfPage(page);
                    pageHeight = page.Height.Point;
                    columnWidth = (page.Width.Point - 2 * margin) / Math.Max(1, table.Columns.Count);
                    y = margin;
                    if (!string.IsNullOrEmpty(table.Header))
                    {
                        graphics.DrawString(table.Header, bold, XBrushes.Black, margin, y + lineHeight);
                        y += lineHeight * 1.5;
                    }
                    if (!string.IsNullOrEmpty(table.Footer))
                    {
                        graphics.DrawString(table.Footer, font, XBrushes.Black, margin, pageHeight - margin / 2);
                    }
                    DrawPdfRow(graphics, table.Columns.ToArray(), bold, margin, y, columnWidth, lineHeight);
                    y += lineHeight;
                };
                newPage();
                foreach (string[] row in table.Rows)
                {
                    if (y + lineHeight > pageHeight - margin)
                    {
                        newPage();
                    }
                    DrawPdfRow(graphics, row, font, margin, y, columnWidth, lineHeight);
                    y += lineHeight;
                }
                graphics.Dispose();
                document.Save(path);
            }
        }

        public static void ShowPreview(ExportTable table)
        {
            using (var document = new PrintDocument())
            using (var font = new Font("Arial", 8))
            using (var bold = new Font("Arial", 8, FontStyle.Bold))
            using (var dialog = new PrintPreviewDialog { Document = document })
            {
                int next = 0;
                document.BeginPrint += (s, e) => next = 0;
                document.PrintPage += (s, e) =>
                {
                    Rectangle area = e.MarginBounds;
                    float y = area.Top;
                    float width = area.Width / (float)Math.Max(1, table.Columns.Count);
                    if (!string.IsNullOrEmpty(table.Header))
                    {
                        e.Graphics.DrawString(table.Header, bold, Brushes.Black, area.Left, y);
                        y += bold.Height * 1.5f;
                    }
                    y = DrawPrintRow(e.Graphics, table.Columns.ToArray(), bold, area.Left, y, width);
                    while (next < table.Rows.Count && y + font.Height < area.Bottom)
                    {
                        y = DrawPrintRow(e.Graphics, table.Rows[next++], font, area.Left, y, width);
                    }
                    if (!string.IsNullOrEmpty(table.Footer))
                    {
                        e.Graphics.DrawString(table.Footer, font, Brushes.Black, area.Left, area.Bottom + 4);
                    }
                    e.HasMorePages = next < table.Rows.Count;
                };
                dialog.ShowDialog();
            }
        }

        private static float DrawPrintRow(Graphics graphics, string[] cells, Font font, float left, float y, float width)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                graphics.DrawString(cells[i], font, Brushes.Black, new RectangleF(left + i * width, y, width - 4, font.Height));
            }
            return y + font.Height + 2;
        }

        private static void DrawPdfRow(XGraphics graphics, string[] cells, XFont font, double left, double y, double width, double lineHeight)
        {
            for (int i = 0; i < cells.Length; i++)
            {
                string text = cells[i] ?? string.Empty;
                while (text.Length > 1 && graphics.MeasureString(text, font).Width > width - 4)
                {
                    text = text.Substring(0, text.Length - 1);
                }
                graphics.DrawString(text, font, XBrushes.Black, left + i * width, y + lineHeight - 3);
            }
            graphics.DrawLine(XPens.LightGray, left, y + lineHeight, left + width * cells.Length, y + lineHeight);
        }

        // Fonts come from the system where PDFsharp finds them (Windows), else from the Segoe WP fonts PDFsharp ships.
        private static void SetFontResolver()
        {
            lock (FontLock)
            {
                if (!_fontResolverSet)
                {
                    GlobalFontSettings.FallbackFontResolver = new ShippedFontResolver();
                    _fontResolverSet = true;
                }
            }
        }

        private class ShippedFontResolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(bold ? "SegoeWP-Bold" : "SegoeWP");
            }

            public byte[] GetFont(string faceName)
            {
                return faceName == "SegoeWP-Bold" ? PdfSharp.WPFonts.FontDataHelper.SegoeWPBold : PdfSharp.WPFonts.FontDataHelper.SegoeWP;
            }
        }

        private static W.Paragraph WordParagraph(string text, bool bold)
        {
            var run = new W.Run();
            if (bold)
            {
                run.Append(new W.RunProperties(new W.Bold()));
            }
            run.Append(new W.Text(text ?? string.Empty) { Space = SpaceProcessingModeValues.Preserve });
            return new W.Paragraph(run);
        }

        private static bool IsNumber(string text)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        private static string CsvField(string text)
        {
            text = text ?? string.Empty;
            return text.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + text.Replace("\"", "\"\"") + "\"" : text;
        }

        private static void AppendHtmlParagraph(StringBuilder html, string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                html.Append("<p>").Append(WebUtility.HtmlEncode(text)).Append("</p>\n");
            }
        }

        private static string RtfText(string text)
        {
            var rtf = new StringBuilder();
            foreach (char c in text ?? string.Empty)
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    rtf.Append('\\').Append(c);
                }
                else if (c > 127)
                {
                    rtf.Append(@"\u").Append((short)c).Append('?');
                }
                else if (c == '\n')
                {
                    rtf.Append(@"\line ");
                }
                else if (c != '\r')
                {
                    rtf.Append(c);
                }
            }
            return rtf.ToString();
        }
    }
}
