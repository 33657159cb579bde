// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (see Charting.csproj): binds its
// DataSource through each series' XValueMember/YValueMembers, sorts points, and draws titles, a pie and a legend.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Point = 0, Line = 3, Column = 10, Pie = 17, Doughnut = 18 }

    public enum ChartColorPalette { None = 0, Bright = 1, Grayscale = 2, Excel = 3, Light = 4, Pastel = 5, EarthTones = 6, SemiTransparent = 7, Berry = 8, Chocolate = 9, Fire = 10, SeaGreen = 11, BrightPastel = 12 }

    public enum PointSortOrder { Ascending = 0, Descending = 1 }

    public class NamedCollection<T> : Collection<T>
    {
        private readonly Func<T, string> nameOf;

        internal NamedCollection(Func<T, string> nameOf) { this.nameOf = nameOf; }

        public T this[string name] { get { return this.First(i => nameOf(i) == name); } }
    }

    public class Collection<T> : System.Collections.ObjectModel.Collection<T>
    {
        internal event EventHandler Changed;

        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    }

    public class ChartArea
    {
        public string Name { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class Legend
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
    }

    public class Title
    {
        public Title(string text) { Text = text; }

        public string Text { get; set; }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8F);
    }

    public class TitleCollection : Collection<Title>
    {
        public Title Add(string text)
        {
            var title = new Title(text);
            Add(title);
            return title;
        }
    }

    public class DataPoint
    {
        internal DataPoint(string label, double y)
        {
            AxisLabel = label;
            YValues = new[] { y };
        }

        public string AxisLabel { get; set; }
        public double[] YValues { get; set; }
    }

    public class Series
    {
        private readonly Dictionary<string, string> custom = new Dictionary<string, string>();

        public string Name { get; set; }
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public SeriesChartType ChartType { get; set; }
        public Color BorderColor { get; set; }
        public Color MarkerBorderColor { get; set; }
        public string XValueMember { get; set; }
        public string YValueMembers { get; set; }
        public List<DataPoint> Points { get; } = new List<DataPoint>();

        public string this[string name]
        {
            get { string v; return custom.TryGetValue(name, out v) ? v : null; }
            set { custom[name] = value; }
        }
    }

    public class DataManipulator
    {
        private readonly Chart chart;

        internal DataManipulator(Chart chart) { this.chart = chart; }

        /// <summary>Sorts the named series' points by their Y value.</summary>
        public void Sort(PointSortOrder pointSortOrder, string seriesName)
        {
            var points = chart.Series[seriesName].Points;
            points.Sort((a, b) => pointSortOrder == PointSortOrder.Ascending ? a.YValues[0].CompareTo(b.YValues[0]) : b.YValues[0].CompareTo(a.YValues[0]));
            chart.Invalidate();
        }
    }

    public class Chart : Control
    {
        /// <summary>
        /// Slices and legend keys always cycle through these eight colours, whatever Palette holds;
        /// the real chart colours points from the chosen palette.
        /// </summary>
        private static readonly Color[] brightPastel =
        {
            Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146),
            Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221)
        };

        private object dataSource;

        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            ChartAreas = new NamedCollection<ChartArea>(a => a.Name);
            Legends = new NamedCollection<Legend>(l => l.Name);
            Series = new NamedCollection<Series>(s => s.Name);
            Titles = new TitleCollection();
            Titles.Changed += (s, e) => Invalidate();
            DataManipulator = new DataManipulator(this);
        }

        public NamedCollection<ChartArea> ChartAreas { get; private set; }
        public NamedCollection<Legend> Legends { get; private set; }
        public NamedCollection<Series> Series { get; private set; }
        public TitleCollection Titles { get; private set; }
        public ChartColorPalette Palette { get; set; }
        public DataManipulator DataManipulator { get; private set; }

        /// <summary>Binding the source fills each series with one point per row: the X member as label, the first Y member as value.</summary>
        public object DataSource
        {
            get { return dataSource; }
            // Points are filled the moment the source is set, so series added afterwards stay
            // empty; the real chart binds on DataBind or when it renders. Only the first Y member
            // is read, and X values become text labels.
            set
            {
                dataSource = value;
                foreach (var series in Series)
                {
                    series.Points.Clear();
                    var rows = value as IEnumerable;
                    if (rows == null || string.IsNullOrEmpty(series.YValueMembers)) continue;
                    foreach (var row in rows)
                    {
                        var props = TypeDescriptor.GetProperties(row);
                        string label = string.IsNullOrEmpty(series.XValueMember) ? string.Empty : Convert.ToString(props[series.XValueMember].GetValue(row));
                        double y = Convert.ToDouble(props[series.YValueMembers.Split(',')[0].Trim()].GetValue(row));
                        series.Points.Add(new DataPoint(label, y));
                    }
                }
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = Drawing.Drawing2D.SmoothingMode.AntiAlias;
            float top = 4;
            foreach (var title in Titles)
            {
                var size = g.MeasureString(title.Text, title.Font);
                g.DrawString(title.Text, title.Font, Brushes.Black, (Width - size.Width) / 2, top);
                top += size.Height + 2;
            }
            // Only pie and doughnut series are drawn, and a doughnut is drawn as a full pie; the
            // real chart also draws axes and the other chart types.
            foreach (var series in Series.Where(s => s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut))
            {
                var area = ChartAreas.FirstOrDefault(a => a.Name == series.ChartArea);
                var legend = Legends.FirstOrDefault(l => l.Name == series.Legend);
                bool showLegend = legend != null && legend.Enabled && series.Points.Count > 0;
                float legendWidth = showLegend ? series.Points.Max(p => g.MeasureString(p.AxisLabel, Font).Width) + 24 : 0;
                if (area != null && area.Visible)
                {
                    float diameter = Math.Max(0, Math.Min(Width - legendWidth - 16, Height - top - 8));
                    var bounds = new RectangleF((Width - legendWidth - diameter) / 2, top + (Height - top - diameter) / 2, diameter, diameter);
                    double total = series.Points.Sum(p => p.YValues[0]);
                    float start = -90;
                    for (int i = 0; i < series.Points.Count && total > 0 && diameter > 0; i++)
                    {
                        float sweep = (float)(series.Points[i].YValues[0] / total * 360);
                        using (var brush = new SolidBrush(brightPastel[i % brightPastel.Length])) g.FillPie(brush, bounds.X, bounds.Y, bounds.Width, bounds.Height, start, sweep);
                        using (var pen = new Pen(series.BorderColor.IsEmpty ? Color.White : series.BorderColor)) g.DrawPie(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height, start, sweep);
                        start += sweep;
                    }
                }
                if (showLegend)
                {
                    float y = top + 8;
                    for (int i = 0; i < series.Points.Count; i++)
                    {
                        using (var brush = new SolidBrush(brightPastel[i % brightPastel.Length])) g.FillRectangle(brush, Width - legendWidth, y + 2, 12, 10);
                        g.DrawString(series.Points[i].AxisLabel, Font, Brushes.Black, Width - legendWidth + 16, y);
                        y += Font.Height + 4;
                    }
                }
            }
        }
    }
}
