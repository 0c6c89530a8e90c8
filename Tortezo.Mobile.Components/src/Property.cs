/*
 * Holds one named value with a Type string, an untyped object Value and an optional Binding
 * string.
 */
namespace Tortezo.Mobile.Components
{
	public class Property
	{
		/// <summary>
		/// BindingSelf is a whole token, while the other constants end in a dot and go in front of
		/// a name.
		/// </summary>
		public const string BindingSelf = "$self$";
		public const string GlobalBinding = "global.";
        public const string ParameterBinding = "parameter.";
        public const string ParentBinding = "parent.";
        public const string DataSourceBinding = "datasource.";
		public string Type
		{
			get;
			set;
		}
		public string Name
		{
			get;
			set;
		}
		public object Value
		{
			get;
			set;
		}

        /// <summary>
        /// Ex: global.name, name, $self$, parameter.name
        /// </summary>
        public string Binding
        {
            get;
            set;
        }
	}
}
