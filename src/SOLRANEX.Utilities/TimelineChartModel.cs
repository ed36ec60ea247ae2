/*
 * Holds a chart for data-contract serialization: its titles, selected range, stacking flag and a
 * list of series. Each series holds a list of [time, value] points, which BuildChartData fills
 * from a date-sorted list. Both constructors start their lists empty, so a new model or series
 * serializes empty lists rather than null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SOLRANEX.Utilities
{
    [DataContract]
    public class TimelineChartModel
    {
        public TimelineChartModel()
        {
            ChartSeriesList = new List<ChartSeries>();
        }

        [DataMember]
        public string ChartID { get; set; }
        [DataMember]
        public string ChartTitle { get; set; }
        [DataMember]
        public string yTitle { get; set; }
        [DataMember]
        public int SelectedRange { get; set; }
        [DataMember]
        public bool IsStackedColumn { get; set; }
        [DataMember]
        public List<ChartSeries> ChartSeriesList { get; set; }

        [DataContract]
        public class ChartSeries
        {
            public ChartSeries()
            {
                ChartData = new List<object[]>();
            }

            [DataMember]
            public string ChartType { get; set; }
            [DataMember]
            public string TipTitle { get; set; }
            [DataMember]
            public List<object[]> ChartData { get; set; }

            /// <summary>
            /// Fills the series with [time in ms since 1970-01-01, value] points, in date order.
            /// </summary>
            public void BuildChartData<TValue>(SortedList<DateTime, TValue> values)
            {
                // Replaces any earlier points rather than appending to them.
                ChartData = new List<object[]>();
                foreach (var item in values)
                {
                    // The key is subtracted from a 1970 date with no UTC conversion, so its Kind
                    // is ignored: 1970-01-01 00:00:01 gives 1000.
                    var time = (long)(item.Key - new DateTime(1970, 1, 1)).TotalMilliseconds;
                    ChartData.Add(new object[] { time, item.Value });
                }
            }
        }
    }
}
