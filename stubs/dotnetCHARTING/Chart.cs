// A stand-in for dotnetCHARTING.Chart (the .netCHARTING image chart control), for this project.
// Written from this site's caller (admin/Order/ordercart.aspx.cs, through DalvoDor.ChartExtents.Charting):
// when the page renders, it draws its series with System.Drawing as a plain bar chart into
// a PNG file under TempDirectory and renders an <img> of that file. Under Mono this needs libgdiplus,
// and Chinese titles need a CJK font on the machine.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace dotnetCHARTING
{
    /// <summary>
    /// Chart control: draws <see cref="SeriesCollection"/> into TempDirectory/FileName.png and shows it as an image.
    /// </summary>
    [ToolboxData("<{0}:Chart runat=\"server\"></{0}:Chart>")]
    public class Chart : WebControl
    {
        private static readonly Color[] Palette =
        {
            Color.SteelBlue, Color.IndianRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple, Color.Chocolate
        };

        private readonly SeriesCollection seriesCollection = new SeriesCollection();

        /// <summary>The series drawn by the chart.</summary>
        [Browsable(false)]
        public SeriesCollection SeriesCollection
        {
            get { return seriesCollection; }
        }

        /// <summary>Heading above the chart.</summary>
        public string Title { get; set; }

        /// <summary>Caption under the X axis.</summary>
        public string XAxisTitle { get; set; }

        /// <summary>Caption beside the Y axis.</summary>
        public string YAxisTitle { get; set; }

        /// <summary>Heading of the legend that names the series.</summary>
        public string LegendTitle { get; set; }

        /// <summary>Virtual folder the image file is written to (created when missing); ~/temp/ when empty.</summary>
        public string TempDirectory { get; set; }

        /// <summary>Name of the image file, without extension; nothing is drawn while it is empty.</summary>
        public string FileName { get; set; }

        /// <summary>How every series is drawn, as the caller sets it (the page asks for bars, the only kind drawn).</summary>
        public SeriesType DefaultSeriesType { get; set; }

        /// <summary>Kept as the caller sets it (the page sets false); bars are drawn flat.</summary>
        public bool Use3D { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Img; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(FileName) || seriesCollection.Count == 0)
            {
                return;
            }
            string virtualFolder = VirtualPathUtility.AppendTrailingSlash(string.IsNullOrEmpty(TempDirectory) ? "~/temp/" : TempDirectory);
            string folder = Context.Server.MapPath(virtualFolder);
            Directory.CreateDirectory(folder);
            int width = PixelsOr(Width, 600);
            int height = PixelsOr(Height, 300);
            using (Bitmap bitmap = Draw(width, height))
            {
                bitmap.Save(Path.Combine(folder, FileName + ".png"), ImageFormat.Png);
            }
            string url = ResolveUrl(virtualFolder + FileName + ".png");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, url + "?" + DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, Title ?? string.Empty);
            writer.AddAttribute(HtmlTextWriterAttribute.Width, width.ToString(CultureInfo.InvariantCulture));
            writer.AddAttribute(HtmlTextWriterAttribute.Height, height.ToString(CultureInfo.InvariantCulture));
            base.Render(writer);
        }

        private static int PixelsOr(Unit unit, int fallback)
        {
            return (unit.IsEmpty || unit.Type != UnitType.Pixel || unit.Value < 50) ? fallback : (int)unit.Value;
        }

        private Bitmap Draw(int width, int height)
        {
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Font titleFont = new Font(FontFamily.GenericSansSerif, 12f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (Font font = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Regular, GraphicsUnit.Pixel))
            using (StringFormat centre = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(Color.White);

                // Legend on the right: its heading, then one swatch and name per series.
                int legendWidth = 0;
                foreach (Series series in seriesCollection)
                {
                    legendWidth = Math.Max(legendWidth, (int)g.MeasureString(series.Name ?? string.Empty, font).Width + 22);
                }
                legendWidth = Math.Max(legendWidth, (int)g.MeasureString(LegendTitle ?? string.Empty, titleFont).Width + 6);
                legendWidth = Math.Min(legendWidth, width / 3);

                Rectangle plot = new Rectangle(60, 34, width - 60 - legendWidth - 20, height - 34 - 46);
                if (plot.Width < 20 || plot.Height < 20)
                {
                    return bitmap;
                }

                g.DrawString(Title ?? string.Empty, titleFont, Brushes.Black, new RectangleF(0, 4, width, 24), centre);
                g.DrawString(XAxisTitle ?? string.Empty, font, Brushes.Black, new RectangleF(plot.Left, height - 20, plot.Width, 18), centre);
                GraphicsState state = g.Save();
                g.TranslateTransform(12, plot.Top + plot.Height / 2f);
                g.RotateTransform(-90f);
                g.DrawString(YAxisTitle ?? string.Empty, font, Brushes.Black, new RectangleF(-plot.Height / 2f, -8, plot.Height, 16), centre);
                g.Restore(state);

                int legendLeft = plot.Right + 16;
                int legendTop = plot.Top;
                if (!string.IsNullOrEmpty(LegendTitle))
                {
                    g.DrawString(LegendTitle, titleFont, Brushes.Black, legendLeft, legendTop);
                    legendTop += 18;
                }
                for (int s = 0; s < seriesCollection.Count; s++)
                {
                    using (Brush brush = new SolidBrush(Palette[s % Palette.Length]))
                    {
                        g.FillRectangle(brush, legendLeft, legendTop + 2, 12, 10);
                    }
                    g.DrawString(seriesCollection[s].Name ?? string.Empty, font, Brushes.Black, legendLeft + 16, legendTop);
                    legendTop += 16;
                }

                // Value range: bars reach from 0 to YValue; 0 is always shown.
                int slots = 0;
                double min = 0, max = 0;
                foreach (Series series in seriesCollection)
                {
                    slots = Math.Max(slots, series.Elements.Count);
                    foreach (Element element in series.Elements)
                    {
                        min = Math.Min(min, element.YValue);
                        max = Math.Max(max, element.YValue);
                    }
                }
                double step = NiceStep((max - min) / 5);
                min = Math.Floor(min / step) * step;
                max = Math.Ceiling(max / step) * step;
                if (max <= min)
                {
                    max = min + step;
                }
                Func<double, float> y = v => (float)(plot.Bottom - (v - min) / (max - min) * plot.Height);

                // Grid and Y labels.
                using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
                {
                    for (double v = min; v <= max + step / 2; v += step)
                    {
                        float py = y(v);
                        g.DrawLine(Pens.Gainsboro, plot.Left, py, plot.Right, py);
                        g.DrawString(v.ToString("0.##", CultureInfo.InvariantCulture), font, Brushes.Black, new RectangleF(20, py - 8, plot.Left - 24, 16), right);
                    }
                }
                g.DrawLine(Pens.Black, plot.Left, plot.Top, plot.Left, plot.Bottom);
                g.DrawLine(Pens.Black, plot.Left, y(Math.Max(min, Math.Min(0, max))), plot.Right, y(Math.Max(min, Math.Min(0, max))));
                if (slots == 0)
                {
                    return bitmap;
                }

                // X labels: the element names of the first series that has an element in the slot.
                float slot = plot.Width / (float)slots;
                for (int i = 0; i < slots; i++)
                {
                    string name = string.Empty;
                    foreach (Series series in seriesCollection)
                    {
                        if (i < series.Elements.Count)
                        {
                            name = series.Elements[i].Name ?? string.Empty;
                            break;
                        }
                    }
                    g.DrawString(name, font, Brushes.Black, new RectangleF(plot.Left + i * slot, plot.Bottom + 2, slot, 18), centre);
                }

                float barWidth = slot * 0.7f / seriesCollection.Count;
                for (int s = 0; s < seriesCollection.Count; s++)
                {
                    ElementCollection elements = seriesCollection[s].Elements;
                    using (Brush brush = new SolidBrush(Palette[s % Palette.Length]))
                    {
                        for (int i = 0; i < elements.Count; i++)
                        {
                            float top = Math.Min(y(elements[i].YValue), y(0));
                            float bottom = Math.Max(y(elements[i].YValue), y(0));
                            g.FillRectangle(brush, plot.Left + i * slot + slot * 0.15f + s * barWidth, top, barWidth, Math.Max(bottom - top, 1f));
                        }
                    }
                }
            }
            return bitmap;
        }

        private static double NiceStep(double rough)
        {
            if (rough <= 0)
            {
                return 1;
            }
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double fraction = rough / power;
            double nice = fraction <= 1 ? 1 : fraction <= 2 ? 2 : fraction <= 5 ? 5 : 10;
            return Math.Max(nice * power, 1e-9);
        }
    }
}
