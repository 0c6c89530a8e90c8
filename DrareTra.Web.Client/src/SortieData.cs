/*
 * Elapsed time plus an ordered list of Point samples, each with a timestamp and optional position,
 * motion, pressure and battery readings. SortieParticipation.ParseData builds it from JSON.
 */
using System;
using System.Collections.Generic;

namespace DrareTra.Web.Client
{
    public class SortieData
    {
        /// <summary>
        /// Both defaults are non-null, so JSON without these fields still gives zero elapsed time
        /// and an empty list; an explicit null in the JSON overrides them.
        /// </summary>
        public TimeSpan ElapsedTime { get; set; } = TimeSpan.FromSeconds(0);
        public List<Point> Points { get; set; } = new List<Point>();

        /// <summary>
        /// Only Date is required, so a sample may hold any subset of the other readings.
        /// </summary>
        public class Point
        {
            public DateTime Date { get; set; }
            public double? Accuracy { get; set; }
            public double? Altitude { get; set; }
            public double? AltitudeAccuracy { get; set; }
            public double? Heading { get; set; }
            public double? Latitude { get; set; }
            public double? Longitude { get; set; }
            public double? Speed { get; set; }
            public double? PressionAvant { get; set; }
            public double? PressionArriere { get; set; }
            public int? BatterieAvant { get; set; }
            public int? BatterieArriere { get; set; }
        }
    }
}
