/*
 * Plain model of an application: its data sources, its display targets, a host name and the bar's
 * text color, background color and translucency, with no logic of its own.
 */
using System.Collections.Generic;

namespace Tortezo.Mobile.Components
{
	public class Application
    {
        public List<DataSource> DataSources
        {
            get;
            set;
        }
        public List<DisplayTarget> Targets { get; set; }

        public string AggregatorHostName
        {
            get;
            set;
        }
        public string BarTextColor
        {
            get;
            set;
        }
        public string BarBackgroundColor
        {
            get;
            set;
        }
        public bool BarTranslucent
        {
            get;
            set;
        }

       
        /// <summary>
        /// Both lists start empty, so callers can add items at once without a null check.
        /// </summary>
        public Application()
        {
            DataSources = new List<DataSource>();
            Targets=new List<DisplayTarget>();
        }
    }
}
