namespace DalvoDor.ChartExtents
{
    using dotnetCHARTING;
    using System.Web.UI.WebControls;

    /// <summary>
    /// 统计图：把设置好的标题、尺寸、图形类型和数据源交给页面上的 dotnetCHARTING.Chart 控件，由它生成图片并显示
    /// </summary>
    public class Charting
    {
        /// <summary>
        /// 图表标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// X 轴标题
        /// </summary>
        public string XTitle { get; set; }

        /// <summary>
        /// Y 轴标题
        /// </summary>
        public string YTitle { get; set; }

        /// <summary>
        /// 图例标题
        /// </summary>
        public string SeriesName { get; set; }

        /// <summary>
        /// 图片保存的目录（虚拟路径，如 /temp/）
        /// </summary>
        public string ImageDirectory { get; set; }

        /// <summary>
        /// 图片文件名（不含扩展名）
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 图片高度（像素）
        /// </summary>
        public int PicHeight { get; set; }

        /// <summary>
        /// 图片宽度（像素）
        /// </summary>
        public int PicWidth { get; set; }

        /// <summary>
        /// 图形类型
        /// </summary>
        public SeriesType Type { get; set; }

        /// <summary>
        /// 是否显示为 3D
        /// </summary>
        public bool Use3D { get; set; }

        /// <summary>
        /// 数据源
        /// </summary>
        public SeriesCollection DataSource { get; set; }

        /// <summary>
        /// 生成统计图
        /// </summary>
        /// <param name="chart">页面上的图表控件</param>
        public void CreateStatisticPic(Chart chart)
        {
            chart.Title = this.Title;
            chart.XAxisTitle = this.XTitle;
            chart.YAxisTitle = this.YTitle;
            chart.LegendTitle = this.SeriesName;
            chart.TempDirectory = this.ImageDirectory;
            chart.FileName = this.FileName;
            chart.Width = Unit.Pixel(this.PicWidth);
            chart.Height = Unit.Pixel(this.PicHeight);
            chart.DefaultSeriesType = this.Type;
            chart.Use3D = this.Use3D;
            chart.SeriesCollection.Clear();
            if (this.DataSource != null)
            {
                foreach (Series series in this.DataSource)
                {
                    chart.SeriesCollection.Add(series);
                }
            }
        }
    }
}
