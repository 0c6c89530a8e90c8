/*
 * Models one control: its identity and version, an optional parent control id, four layout
 * constraints and a list of named properties. SetPropertyValue and GetPropertyValue find a
 * property by scanning Properties for the first entry whose name matches exactly, case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tortezo.Mobile.Components
{
    public class Control
    {
        public Guid Id
        {
            get;
            set;
        }
        public Guid? ParentControlId
        {
            get;
            set;
        }
        public string Identifier
        {
            get;
            set;
        }
        public int Version
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public Constraint XConstraint
        {
            get;
            set;
        }
        public Constraint YConstraint
        {
            get;
            set;
        }
        public Constraint WidthConstraint
        {
            get;
            set;
        }
        public Constraint HeightConstraint
        {
            get;
            set;
        }
        public List<Property> Properties
        {
            get;
            set;
        }
        public bool IsTranslucentBackground
        {
            get;
            set;
        }

        /// <summary>
        /// Only Properties is created here; the four constraints stay null until assigned.
        /// </summary>
        public Control()
        {
            Properties = new List<Property>();
        }

        /// <summary>
        /// Changes only a property that already exists; an unknown name is silently ignored rather
        /// than added. With duplicate names, only the first is changed.
        /// </summary>
        public void SetPropertyValue(string propName, object value)
        {
            var prop = Properties.FirstOrDefault(p => p.Name == propName);

            if (prop != null)
            {
                prop.Value = value;
            }

        }

        /// <summary>
        /// Returns null both for an unknown name and for a property whose value is null, so the
        /// result cannot tell the two cases apart.
        /// </summary>
        public object GetPropertyValue(string propName)
        {
            object value = null;
            var prop = Properties.FirstOrDefault(p => p.Name == propName);

            if (prop != null)
            {
                value = prop.Value;
            }

            return value;
        }
    }
}
