// Stand-in for the HtmlRenderer.PdfSharp package (HTML to PDF), which no registry here serves.
// Only the members that the report code calls: PdfGenerator.GeneratePdf, PageSize and
// PdfDocument.Save. The HTML is laid out as text: block elements and table rows start lines,
// table cells are set in columns (a table wider than the page in a smaller font, so that every
// column shows), and the pages are written as a PDF with the standard Courier font.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp;
using PdfSharp.Pdf;

namespace PdfSharp
{
    /// <summary>
    /// PdfSharp's own PageSize enum has many more sizes, such as the A and B series and Legal; here
    /// only A4 and Letter exist.
    /// </summary>
    public enum PageSize { A4, Letter }
}

namespace PdfSharp.Pdf
{
    /// <summary>
    /// Pages of text lines, written as a PDF file.
    /// </summary>
    public class PdfDocument
    {
        internal const int FontSize = 8;
        internal const int LineHeight = 10;
        internal readonly List<List<KeyValuePair<double, string>>> Pages = new List<List<KeyValuePair<double, string>>>();
        internal double Width, Height;

        public void Save(string path)
        {
            List<string> objects = new List<string>();
            objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
            objects.Add(null);
            objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Courier /Encoding /WinAnsiEncoding >>");
            List<int> kids = new List<int>();
            foreach (List<KeyValuePair<double, string>> page in Pages)
            {
                StringBuilder content = new StringBuilder();
                content.AppendFormat(CultureInfo.InvariantCulture, "BT 36 {0:0} Td\n", Height - 40);
                double size = 0;
                foreach (KeyValuePair<double, string> line in page)
                {
                    // each line has its font size (key), set when it changes
                    if (line.Key != size) content.AppendFormat(CultureInfo.InvariantCulture, "/F1 {0:0.##} Tf {1:0.##} TL\n", size = line.Key, size * LineHeight / FontSize);
                    content.Append('(').Append(line.Value.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                }
                content.Append("ET");
                string stream = content.ToString();
                objects.Add(string.Format("<< /Length {0} >>\nstream\n{1}\nendstream", Encoding.GetEncoding(1252).GetByteCount(stream), stream));
                objects.Add(string.Format(CultureInfo.InvariantCulture, "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {0:0} {1:0}] /Resources << /Font << /F1 3 0 R >> >> /Contents {2} 0 R >>",
                    Width, Height, objects.Count));
                kids.Add(objects.Count);
            }
            objects[1] = string.Format("<< /Type /Pages /Kids [{0}] /Count {1} >>", string.Join(" ", kids.Select(k => k + " 0 R").ToArray()), kids.Count);

            using (FileStream fs = File.Create(path))
            {
                Encoding enc = Encoding.GetEncoding(1252);
                List<long> offsets = new List<long>();
                Action<string> write = s => { byte[] b = enc.GetBytes(s); fs.Write(b, 0, b.Length); };
                write("%PDF-1.4\n");
                for (int i = 0; i < objects.Count; i++)
                {
                    offsets.Add(fs.Position);
                    write(string.Format("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]));
                }
                long xref = fs.Position;
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Count + 1);
                foreach (long o in offsets) sb.AppendFormat("{0:0000000000} 00000 n \n", o);
                sb.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Count + 1, xref);
                write(sb.ToString());
            }
        }
    }
}

namespace HtmlRenderer.PdfSharp
{
    public static class PdfGenerator
    {
        private static readonly Regex Tag = new Regex(@"<(/?)([a-zA-Z0-9]+)[^>]*>", RegexOptions.Compiled);
        private static readonly HashSet<string> Blocks = new HashSet<string> { "p", "div", "br", "h1", "h2", "h3", "h4", "h5", "h6", "li", "table", "hr", "title" };

        /// <summary>
        /// Lays the HTML out as text lines on pages of the given size.
        /// </summary>
        public static PdfDocument GeneratePdf(string html, PageSize pageSize)
        {
            PdfDocument doc = new PdfDocument();
            doc.Width = pageSize == PageSize.A4 ? 595 : 612;
            doc.Height = pageSize == PageSize.A4 ? 842 : 792;
            int chars = (int)((doc.Width - 72) / (PdfDocument.FontSize * 0.6));
            int lines_per_page = (int)((doc.Height - 80) / PdfDocument.LineHeight);

            List<KeyValuePair<double, string>> lines = new List<KeyValuePair<double, string>>();
            // Style and script content is dropped and no CSS is applied, unlike HtmlRenderer,
            // which renders the HTML with its styles, fonts and images.
            foreach (object block in Layout(Regex.Replace(html, @"<(head|style|script)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase)))
            {
                List<string[]> rows = block as List<string[]>;
                if (rows == null)
                {
                    string text = (string)block;
                    // Long paragraphs are cut every chars characters, even inside a word, whereas
                    // HtmlRenderer wraps text at word breaks.
                    for (int i = 0; i < text.Length; i += chars) lines.Add(new KeyValuePair<double, string>(PdfDocument.FontSize, text.Substring(i, Math.Min(chars, text.Length - i))));
                    continue;
                }
                int cols = rows.Max(r => r.Length);
                int[] widths = Enumerable.Range(0, cols).Select(c => rows.Max(r => c < r.Length ? r[c].Length : 0)).ToArray();
                List<string> table = rows.Select(r => string.Join("  ", r.Select((cell, c) => cell.PadRight(widths[c])).ToArray()).TrimEnd()).ToList();
                // a table wider than the page gets a smaller font, so that every column shows
                double size = Math.Min(PdfDocument.FontSize, (double)PdfDocument.FontSize * chars / table.Max(l => l.Length));
                lines.AddRange(table.Select(l => new KeyValuePair<double, string>(size, l)));
            }
            for (int i = 0; i < Math.Max(1, lines.Count); i += lines_per_page)
            {
                doc.Pages.Add(lines.Skip(i).Take(lines_per_page).ToList());
            }
            return doc;
        }

        /// <summary>
        /// The text of the HTML as paragraphs (strings) and tables (rows of cells).
        /// </summary>
        private static List<object> Layout(string html)
        {
            List<object> blocks = new List<object>();
            StringBuilder text = new StringBuilder();
            List<string[]> table = null;
            List<string> row = null;
            int pos = 0;
            Action flush = () =>
            {
                string t = Regex.Replace(WebUtility.HtmlDecode(text.ToString()), @"\s+", " ").Trim();
                text.Clear();
                if (row != null) { if (t.Length > 0) row[row.Count - 1] += t; }
                else if (t.Length > 0) blocks.Add(t);
            };
            foreach (Match m in Tag.Matches(html))
            {
                text.Append(html, pos, m.Index - pos);
                pos = m.Index + m.Length;
                string name = m.Groups[2].Value.ToLower();
                bool end = m.Groups[1].Value == "/";
                if (name == "td" || name == "th")
                {
                    flush();
                    if (!end && row != null) row.Add("");
                }
                else if (name == "tr")
                {
                    flush();
                    if (row != null && row.Count > 0 && table != null) table.Add(row.ToArray());
                    row = end ? null : new List<string>();
                }
                else if (name == "table")
                {
                    flush();
                    if (end && table != null) { blocks.Add(table); table = null; row = null; }
                    else if (!end) table = new List<string[]>();
                }
                else if (Blocks.Contains(name))
                {
                    flush();
                }
            }
            text.Append(html.Substring(pos));
            flush();
            if (table != null && table.Count > 0) blocks.Add(table);
            return blocks.Where(b => !(b is List<string[]>) || ((List<string[]>)b).Count > 0).ToList();
        }
    }
}
