/*
 * Plain record of a data source: a Guid Id, separate string DataSourceId and ProjectId values, and
 * a display name.
 */
using System;

namespace Tortezo.Mobile.Components
{
	public class DataSource
    {
        public Guid Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string DataSourceId
        {
            get;
            set;
        }
        public string ProjectId
        {
            get;
            set;
        }
    }
}
