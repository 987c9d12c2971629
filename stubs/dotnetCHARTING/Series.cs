// A stand-in for the data classes of .netCHARTING (dotnetCHARTING.dll), for this project.
// Written from this site's caller (admin/Order/ordercart.aspx.cs) and its wrapper DalvoDor.ChartExtents.Charting:
// only the members they use.
using System.Collections.ObjectModel;

namespace dotnetCHARTING
{
    /// <summary>
    /// How a series is drawn. The page casts the number 3; this stand-in names only the kind it draws.
    /// </summary>
    public enum SeriesType
    {
        /// <summary>Upright bars, one per element.</summary>
        Bar = 3
    }

    /// <summary>
    /// One value of a series: its label on the X axis and its value (a bar from 0).
    /// YValueStart is kept as callers set it; the plain bar chart drawn here does not use it.
    /// </summary>
    public class Element
    {
        public string Name { get; set; }

        public double YValue { get; set; }

        public double YValueStart { get; set; }
    }

    /// <summary>
    /// The elements of a series, in order.
    /// </summary>
    public class ElementCollection : Collection<Element>
    {
    }

    /// <summary>
    /// A named row of elements, drawn in one colour and named in the legend.
    /// </summary>
    public class Series
    {
        private readonly ElementCollection elements = new ElementCollection();

        public string Name { get; set; }

        public ElementCollection Elements
        {
            get { return elements; }
        }
    }

    /// <summary>
    /// The series a chart draws.
    /// </summary>
    public class SeriesCollection : Collection<Series>
    {
    }
}
